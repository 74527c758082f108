/*
 * Runs one level's play logic and its immediate-mode GUI. Start finds the Scoreboard and
 * Level_Properties components and resets time, audio and the bomb slots. Update tracks the mouse
 * in world space, slides the item palette and lets Escape pause. OnGUI draws the victory menu, the
 * pause menu or the play HUD, chosen by the victory, menu and running flags. A palette button
 * spawns one prefab under the cursor and hands it to a rotation_selection or Grid component on the
 * same object. The public RegisterBomb, DeregisterBomb and CheckVictory are not called in this
 * class, and the first two share the fields i and registered as loop state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class al : MonoBehaviour
{
    /// <summary>
    /// Found by the MainCamera tag in Start. The victory menu's Next Level button reads its
    /// next_level to choose the scene to load.
    /// </summary>
    public Level_Properties level_properties;
    /// <summary>
    /// True while play is live. Outside victory and the menu flag, OnGUI shows the HUD and palette
    /// when this is true and the pause menu when it is false. Start, PauseQuick, the Resume button
    /// and the victory branch write it.
    /// </summary>
    public bool running
            = true;
    /// <summary>
    /// Set only by CheckVictory and never cleared here. Once it is true, OnGUI draws only the
    /// victory menu and Update ignores Escape, until a scene load replaces this object.
    /// </summary>
    public bool victory;
    public AudioClip BGM;
    /// <summary>
    /// Top edge, in GUI pixels, of the sliding palette strip. Update moves it between
    /// Screen.height, where the strip is fully below the screen, and 80% of the height, where it is
    /// shown. Every palette button's y is measured from it, so buttons slide with the strip.
    /// </summary>
    public int boxY;
    /// <summary>
    /// Horizontal scroll of the palette. At rest it is 0 for the first page or -Screen.width for
    /// the second. Second-page buttons add one screen width to their x, so they come on screen only
    /// as this nears -Screen.width.
    /// </summary>
    public int boxX;
    /// <summary>
    /// Direction of the palette slide in Update: true moves the strip up into view, false moves it
    /// down out of view. Start sets it false, so a level opens with the palette hidden.
    /// </summary>
    public bool boxShow;
    public string tab;
    /// <summary>
    /// Button images drawn on the palette's RepeatButtons in OnGUI. Some images appear on two
    /// buttons that spawn different prefabs.
    /// </summary>
    public Texture2D ramp;
    public Texture2D Lramp;
    public Texture2D wallcube;
    public Texture2D block;
    public Texture2D magnet;
    public Texture2D rockcap01;
    public Texture2D rockcap01t;
    public Texture2D rockcap01m;
    public Texture2D rockcap01mt;
    public Texture2D rockcap02;
    public Texture2D rockcap02t;
    public Texture2D rockcap02m;
    public Texture2D rockcap02mt;
    public Texture2D rockcap03;
    public Texture2D rockcap03t;
    public Texture2D rockcap03m;
    public Texture2D rockcap03mt;
    public Texture2D squareblocky;
    public Texture2D squareblockym;
    public Texture2D squarecraggy;
    public Texture2D squarecraggym;
    public Texture2D squaresmooth;
    public Texture2D squaresmoothm;
    public Texture2D triblocky;
    public Texture2D triblockym;
    public Texture2D tricraggy;
    public Texture2D tricraggym;
    public Texture2D trismooth;
    public Texture2D trismoothm;
    public Texture2D ruby;
    public Texture2D emerald;
    public Texture2D sapphire;
    public Texture2D diamond;
    public Texture2D amethyst;
    public Texture2D archblocky;
    public Texture2D archblockym;
    public Texture2D archcraggy;
    public Texture2D archcraggym;
    public Texture2D archsmooth;
    public Texture2D archsmoothm;
    public Texture2D cap1short;
    public Texture2D cap1mshort;
    public Texture2D cap3short;
    public Texture2D cap3mshort;
    public Texture2D bridge;
    /// <summary>
    /// The prefab most recently picked from the palette. Each spawn button stores its prefab here
    /// and then instantiates it, or for the L-ramp passes it to Grid.
    /// </summary>
    public Transform current;
    /// <summary>
    /// Prefabs the palette spawns. OnGUI fixes which button uses which one, for example item1 for
    /// the ramp and item0 for the block. The order of the fields does not match the order of the
    /// buttons.
    /// </summary>
    public Transform item0;
    public Transform item1;
    public Transform item2;
    public Transform item3;
    public Transform item4;
    public Transform item5;
    public Transform item6;
    public Transform item7;
    public Transform item8;
    public Transform item9;
    public Transform item10;
    public Transform item11;
    public Transform item12;
    public Transform item13;
    public Transform item14;
    public Transform item15;
    public Transform item16;
    public Transform item17;
    public Transform item18;
    public Transform item19;
    public Transform item20;
    public Transform item21;
    public Transform item22;
    public Transform item23;
    public Transform item24;
    public Transform item25;
    public Transform item26;
    public Transform item27;
    public Transform item28;
    public Transform item29;
    public Transform item30;
    public Transform item31;
    public Transform item32;
    public Transform item33;
    public Transform item34;
    public Transform item35;
    public Transform item36;
    public Transform item37;
    public Transform item38;
    public Transform item39;
    public Transform item40;
    public Transform item41;
    public Transform item42;
    public Transform item43;
    public Transform item44;
    public Transform item45;
    public Transform item46;
    public Transform item47;
    public Transform item48;
    public Transform item49;
    public Transform item50;
    public Transform item51;
    public Transform item52;
    public Transform item53;
    public Transform item54;
    public Transform item55;
    public Transform item56;
    public Transform test;
    /// <summary>
    /// Mouse position converted to world space, refreshed at the start of every Update and read by
    /// OnGUI when placing spawns. Only x and y are used, and spawn depth is fixed at 800.
    /// </summary>
    public Vector3 worldMouse;
    /// <summary>
    /// Slide requests set by the palette arrow buttons. Update clears each one when the scroll
    /// reaches the page boundary on that side.
    /// </summary>
    public bool left;
    public bool right;
    /// <summary>
    /// Makes spawning happen once per press. RepeatButton reports true on every GUI pass while
    /// held, so a spawn clears this flag, and only Update sets it again once mouse button 0 is up.
    /// </summary>
    public bool canSpawn
            = true;
    public RaycastHit hit;
    /// <summary>
    /// Twelve bomb slots, allocated in Start, where null marks a free slot. RegisterBomb indexes
    /// this array directly, so Start must have run before any bomb is registered.
    /// </summary>
    public GameObject[] bombs;
    /// <summary>
    /// Loop index shared by RegisterBomb, DeregisterBomb and UpdateRedFuse. Each resets it before
    /// use, and UpdateRedFuse, which the other two call last, leaves it at 12.
    /// </summary>
    public int i;
    /// <summary>
    /// Loop-exit flag for RegisterBomb and DeregisterBomb. It ends every call true, whether a slot
    /// was found, cleared or not found.
    /// </summary>
    public bool registered;
    /// <summary>
    /// The registered bomb whose red fuse children are switched on, or null when no bomb is
    /// registered. UpdateRedFuse resets it to white before choosing again.
    /// </summary>
    public GameObject redBomb;
    /// <summary>
    /// Objects tagged Ore, gathered in Start and gathered again on every CheckVictory call.
    /// </summary>
    GameObject[] ores;
    /// <summary>
    /// Found by the Manager tag in Start. OnGUI reads its score every pass, in the HUD and on the
    /// victory panel.
    /// </summary>
    public Scoreboard scoreBoard;
    /// <summary>
    /// When true and victory is false, OnGUI returns before drawing anything. No HUD, pause menu or
    /// palette button then exists, so no spawn can happen. Nothing in this class changes it.
    /// </summary>
    public bool menu;
    // Use this for initialization
    public virtual void Start()
    {
        // Both lookups need an object tagged Manager carrying Scoreboard and one tagged MainCamera
        // carrying Level_Properties. OnGUI reads scoreBoard on every pass, and the victory menu
        // reads level_properties.
        scoreBoard = (Scoreboard)GameObject.FindGameObjectWithTag("Manager").GetComponent(typeof(Scoreboard));
        level_properties = (Level_Properties)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Level_Properties));
        // Both volumes keep what the player stored and are written as 1 only when none was
        // stored yet, so the read on the next line never sees a missing value.
        PlayerPrefs.SetFloat("Music_Volume", PlayerPrefs.GetFloat("Music_Volume", 1f));
        PlayerPrefs.SetFloat("SFX_Volume", PlayerPrefs.GetFloat("SFX_Volume", 1f));
        // The legacy audio shortcut is the AudioSource on this object. Its volume follows the SFX
        // preference, not the music one.
        audio.volume = PlayerPrefs.GetFloat("SFX_Volume");
        // The palette starts with its top at the bottom edge of the screen, fully hidden. Update
        // slides it from here.
        boxY = Screen.height;
        tab = "^^";
        // Time.timeScale is global and is not reset by loading a scene. A level reloaded from the
        // pause or victory menu would otherwise start frozen at 0. running is reset with it so
        // OnGUI shows the HUD, not the pause menu.
        Time.timeScale = 1;
        running = true;
        boxShow = false;
        // New empty slots on every level start. Bomb references from an earlier scene are not
        // carried over.
        bombs = new GameObject[12];
        redBomb = null;
        ores = GameObject.FindGameObjectsWithTag("Ore");
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Input.mousePosition has a z of 0, so the point is taken at zero distance from the
        // camera. Only the x and y of the result are used when spawning.
        worldMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetKeyDown(KeyCode.Escape) && !victory)
        {
            // Escape toggles the time scale directly without touching the pause menu layout. OnGUI
            // follows the running flag this sets. Behind the victory menu it does nothing, so the
            // time the fade stopped stays stopped.
            PauseQuick();
        }
        // Releasing the left button re-arms spawning. However long a palette button is held, it
        // creates only one object until the button is let go.
        if (!Input.GetMouseButton(0))
        {
            canSpawn = true;
        }
        // The strip moves 1000 GUI pixels per second and is clamped at its rest position. On a
        // 1000-pixel-high screen at 0.016 s a frame, boxY drops by 16 a frame, from 1000 to 984
        // and so on. It reaches the 800 limit after about 13 frames.
        if (boxShow)
        {
            if (!(boxY <= (Screen.height * 0.8f)))
            {
                boxY = (int)((boxY - ((1000 * Time.deltaTime))));
            }
            else
            {
                // The snap also absorbs an overshoot, because the last step can carry boxY past
                // 80% of the height.
                boxY = (int)((Screen.height * 0.8f));
            }
        }
        else
        {
            // Hiding reverses the slide at the same speed and stops with the strip's top at
            // Screen.height, fully off the bottom.
            if (boxY < Screen.height)
            {
                boxY = (int)((boxY + ((1000 * Time.deltaTime))));
            }
            else
            {
                boxY = Screen.height;
            }
        }
        // Arrow slides run at 3500 pixels per second. On a 1400-pixel-wide screen at 0.016 s a
        // frame, boxX changes by 56 a frame, so a full page slide from -1400 to 0 takes 25 frames
        // before the clamp.
        if (left)
        {
            boxX = (int)(boxX + 3500 * Time.deltaTime);
            // Reaching or passing 0 snaps exactly onto the first page and ends the slide.
            if (boxX >= 0)
            {
                boxX = 0;
                left = false;
            }
        }
        if (right)
        {
            boxX = (int)(boxX - 3500 * Time.deltaTime);
            // The second page rests at exactly one screen width to the left. That offset cancels
            // the 1.0-width shift built into every second-page button.
            if (boxX <= (-1 * Screen.width))
            {
                boxX = -1 * Screen.width;
                right = false;
            }
        }
    }

    /// <summary>
    /// Stores a bomb in the lowest free slot, then recomputes which bomb shows the red fuse. Only
    /// empty slots are checked, so a bomb registered twice takes two slots. When all twelve are
    /// taken, the bomb is destroyed instead and a message is printed.
    /// </summary>
    public void RegisterBomb(GameObject bomb)
    {
        registered = false;
        i = 0;
        while (!registered)
        {
            if (bombs[i] == null)
            {
                bombs[i] = bomb;
                registered = true;
            }
            else
            {
                i = i + 1;
                // Index 12 is one past the last slot. The overflow path still falls through to
                // UpdateRedFuse below.
                if (i == 12)
                {
                    print("ERROR(register): CANNOT REGISTER BOMB, DELETING");
                    Destroy(bomb);
                    registered = true;
                }
            }
        }
        // Runs after a store and after an overflow alike, so the red fuse is chosen again from the
        // current slots.
        UpdateRedFuse();
    }

    /// <summary>
    /// Clears the slot holding this exact object and destroys the bomb, then picks a new red fuse.
    /// The search compares references. A bomb not found in any slot is left alive, and a message is
    /// printed.
    /// </summary>
    public void DeregisterBomb(GameObject bomb)
    {
        registered = false;
        i = 0;
        while (!registered)
        {
            // Clearing the slot is what keeps UpdateRedFuse below from choosing this bomb again.
            // Destroy only takes effect at the end of the frame, so the object still exists during
            // that call.
            if (bomb == bombs[i])
            {
                bombs[i] = null;
                Destroy(bomb);
                registered = true;
                i = i + 1;
            }
            else
            {
                i = i + 1;
                if (i == 12)
                {
                    print("ERROR(deregister): BOMB WAS NOT REGISTERED, EXITING FUNCTION");
                    registered = true;
                }
            }
        }
        // Also runs when the bomb was not found. The same bomb is then turned white and chosen red
        // again.
        UpdateRedFuse();
    }

    /// <summary>
    /// Marks the registered bomb with the lowest Bomb_Default.priority value by switching on its
    /// red fuse children. The first loop seeds the choice with the first occupied slot. The second
    /// replaces it only with a strictly lower priority, so ties go to the lower slot: priorities 5,
    /// 3, 3 in slots 1 to 3 select slot 2. With no bombs registered, redBomb stays null, a message
    /// is printed and no fuse turns red.
    /// </summary>
    public void UpdateRedFuse()
    {
        i = 0;
        // The bomb marked before goes back to white while its red fuse shows, so only the bomb
        // chosen below stays red.
        if ((redBomb != null) && redBomb.transform.FindChild("redfuse").gameObject.activeSelf)
        {
            redBomb.transform.FindChild("whitefuse_glow").gameObject.SetActive(true);
            redBomb.transform.FindChild("whitefuse").gameObject.SetActive(true);
            redBomb.transform.FindChild("redfuse_glow").gameObject.SetActive(false);
            redBomb.transform.FindChild("redfuse").gameObject.SetActive(false);
        }
        // Cleared so the search below starts fresh, even when the previous red bomb is still
        // registered.
        redBomb = null;
        // The loop stops at the first occupied slot. That bomb only seeds the comparison and is
        // not yet the final choice.
        while ((redBomb == null) && (i < 12))
        {
            if (bombs[i] != null)
            {
                redBomb = bombs[i];
            }
            else
            {
                i = i + 1;
                if (i == 12)
                {
                    print("ERROR(updatefuse): NO VALID BOMBS ON FIELD");
                }
            }
        }
        // Restarting at slot 1 rather than after the seed changes nothing: empty slots are
        // skipped, and a bomb never compares strictly lower than itself. Every registered bomb
        // needs a Bomb_Default component, because both sides of the comparison read it directly.
        i = 1;
        while (i < 12)
        {
            // The negated <= is a strict greater-than. The current choice is replaced only when
            // its priority exceeds this bomb's.
            if ((bombs[i] != null) && !(((Bomb_Default)redBomb.GetComponent(typeof(Bomb_Default))).priority <= ((Bomb_Default)bombs[i].GetComponent(typeof(Bomb_Default))).priority))
            {
                redBomb = bombs[i];
            }
            i = i + 1;
        }
        // Only the chosen bomb's four children are switched to red; the one red before was turned
        // back to white above. Each bomb needs children named
        // "whitefuse_glow", "whitefuse", "redfuse_glow" and "redfuse".
        if (redBomb != null)
        {
            redBomb.transform.FindChild("whitefuse_glow").gameObject.SetActive(false);
            redBomb.transform.FindChild("whitefuse").gameObject.SetActive(false);
            redBomb.transform.FindChild("redfuse_glow").gameObject.SetActive(true);
            redBomb.transform.FindChild("redfuse").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Rescans the scene for objects tagged Ore and declares victory when exactly one is found.
    /// With zero or several, nothing changes. Victory switches OnGUI to the victory menu and starts
    /// PauseFade, which slows time to a stop behind it.
    /// </summary>
    public void CheckVictory()
    {
        ores = GameObject.FindGameObjectsWithTag("Ore");
        if (ores.Length == 1)
        {
            victory = true;
            StartCoroutine(PauseFade());
        }
    }

    /// <summary>
    /// Toggles between full speed and frozen time. Only a time scale of exactly 1 counts as
    /// running. Any other value, including a partial speed left by a fade, is treated as paused and
    /// restored to 1.
    /// </summary>
    public void PauseQuick()
    {
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
            running = false;
        }
        else
        {
            Time.timeScale = 1;
            running = true;
            // The volume is read again on resume, so a preference changed meanwhile takes effect.
            audio.volume = PlayerPrefs.GetFloat("SFX_Volume");
        }
    }

    /// <summary>
    /// Eases Time.timeScale towards 0 one frame at a time, then sets it exactly to 0 once it falls
    /// under 0.02. SmoothDamp uses Time.deltaTime by default, which shrinks as the scale falls, so
    /// each step is smaller than the last. The coroutine yields null rather than waiting on scaled
    /// time, so it keeps running every frame as the scale approaches 0.
    /// </summary>
    public IEnumerator PauseFade()
    {
        float current_speed
                = 1;
        while (current_speed > 0.02f)
        {
            // velocity restarts at 0 on every pass, so each frame damps from rest towards 0. No
            // speed carries from one frame to the next.
            float velocity
                    = 0;
            current_speed = Mathf.SmoothDamp(Time.timeScale, 0, ref velocity, 0.009f);
            Time.timeScale = current_speed;
            yield return null;
        }
        // Snaps the remainder to exactly 0 so the scene is fully frozen behind the victory menu.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Runs one or more times per frame. A button's block runs on the pass that reports the click,
    /// or on every pass while a RepeatButton is held. Victory takes precedence. Otherwise the menu
    /// flag hides all GUI, running shows the HUD and palette, and anything else shows the pause
    /// menu.
    /// </summary>
    public virtual void OnGUI()
    {
        if (victory)
        {
            // Forced false on every pass, so the HUD and palette cannot return while the victory
            // menu is up.
            running = false;
            // The panel spans 30% to 70% of the width and 25% to 75% of the height. The four
            // buttons form a two-by-two grid inside it, each 15% wide and 16% high, with columns
            // at 35% and 50% and rows at 34% and 51%.
            GUI.Box(new Rect((Screen.width * 0.3f), (Screen.height * 0.25f), (Screen.width * 0.4f), (Screen.height * 0.5f)), "You Won!\nScore: " + scoreBoard.score);
            if (GUI.Button(new Rect((Screen.width * 0.35f), (Screen.height * 0.34f), (Screen.width * 0.15f), (Screen.height * 0.16f)), "Restart"))
            {
                // Reloading the current scene runs Start again, which lifts the zero time scale
                // PauseFade left behind.
                Application.LoadLevel(Application.loadedLevel);
            }
            if (GUI.Button(new Rect((Screen.width * 0.5f), (Screen.height * 0.34f), (Screen.width * 0.15f), (Screen.height * 0.16f)), "Next Level"))
            {
                Application.LoadLevel(level_properties.next_level);
                running = true;
            }
            if (GUI.Button(new Rect((Screen.width * 0.35f), (Screen.height * 0.51f), (Screen.width * 0.15f), (Screen.height * 0.16f)), "Level Select"))
            {
                Application.LoadLevel("level_select");
            }
            if (GUI.Button(new Rect((Screen.width * 0.5f), (Screen.height * 0.51f), (Screen.width * 0.15f), (Screen.height * 0.16f)), "Quit to Menu"))
            {
                Application.LoadLevel("main_menu");
            }
        }
        else
        {
            // With menu set, nothing is drawn and no palette button exists, so no spawn can happen
            // this frame.
            if (menu)
            {
                return;
            }
            if (running)
            {
                // These boxes only show text. They line the bottom 15% of the screen: a preview
                // square in the corner, a plate across the lower tenth with three labelled boxes
                // on its left, and five stock boxes spaced every 10% of the width from the middle.
                // The level name and score boxes follow along the top edge.
                GUI.Box(new Rect((Screen.width * 0.15f), (Screen.height * 0.9f), (Screen.width * 0.85f), (Screen.height * 0.1f)), "bottom plate");
                GUI.Box(new Rect(0, (Screen.height * 0.85f), (Screen.width * 0.15f), (Screen.height * 0.15f)), "bomb preview");
                GUI.Box(new Rect((Screen.width * 0.15f), (Screen.height * 0.85f), (Screen.width * 0.15f), (Screen.height * 0.05f)), "bomb chain");
                GUI.Box(new Rect((Screen.width * 0.16f), (Screen.height * 0.91f), (Screen.width * 0.1f), (Screen.height * 0.08f)), "toggle magnets");
                GUI.Box(new Rect((Screen.width * 0.26f), (Screen.height * 0.91f), (Screen.width * 0.1f), (Screen.height * 0.08f)), "toggle lights");
                GUI.Box(new Rect((Screen.width * 0.36f), (Screen.height * 0.91f), (Screen.width * 0.1f), (Screen.height * 0.08f)), "clear all");
                GUI.Box(new Rect((Screen.width * 0.5f), (Screen.height * 0.91f), (Screen.width * 0.08f), (Screen.height * 0.08f)), "ramp stock");
                GUI.Box(new Rect((Screen.width * 0.6f), (Screen.height * 0.91f), (Screen.width * 0.08f), (Screen.height * 0.08f)), "L-ramp stock");
                GUI.Box(new Rect((Screen.width * 0.7f), (Screen.height * 0.91f), (Screen.width * 0.08f), (Screen.height * 0.08f)), "magnet stock");
                GUI.Box(new Rect((Screen.width * 0.8f), (Screen.height * 0.91f), (Screen.width * 0.08f), (Screen.height * 0.08f)), "bridge stock");
                GUI.Box(new Rect((Screen.width * 0.9f), (Screen.height * 0.91f), (Screen.width * 0.08f), (Screen.height * 0.08f)), "blockade stock");
                GUI.Box(new Rect((Screen.width * 0.15f), 0, (Screen.width * 0.15f), (Screen.height * 0.05f)), string.Empty + Application.loadedLevelName);
                GUI.Box(new Rect((Screen.width * 0.7f), 0, (Screen.width * 0.25f), (Screen.height * 0.05f)), "SCORE: " + scoreBoard.score);
                // Backdrop of the palette, full width and 20% of the height, with its top at boxY,
                // so it rises and falls with the slide in Update. All buttons below are placed
                // inside it.
                GUI.Box(new Rect(0, boxY, Screen.width, (Screen.height * 0.2f)), " ");
                // The arrows are 1% of the width and pinned to the screen's left and right edges,
                // not to boxX, so they stay put while the pages scroll. Each one starts a slide
                // only when a page lies on that side.
                if (GUI.Button(new Rect(0, (boxY + (Screen.height * 0.02f)), (Screen.width * 0.01f), (Screen.height * 0.16f)), "< \n<"))
                {
                    if (boxX < 0)
                    {
                        left = true;
                    }
                }
                if (GUI.Button(new Rect((Screen.width - (Screen.width * 0.01f)), (boxY + (Screen.height * 0.02f)), (Screen.width * 0.01f), (Screen.height * 0.16f)), "> \n>"))
                {
                    if (boxX > (-1 * Screen.width))
                    {
                        right = true;
                    }
                }
                // First page: five cells, each 20% of the width with a 2% margin on either side,
                // shifted by boxX. On a 1000-pixel-wide screen with boxX at 0, the ramp button
                // spans x 20 to 180 and the next cell starts at 220.
                if (GUI.RepeatButton(new Rect((boxX + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.2f) - (Screen.width * 0.04f)), (Screen.height * 0.16f)), ramp))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item1;
                        // The ramp is placed 0.35 units below the cursor, where the other direct
                        // spawns sit exactly at it. Depth 800 and the 180-degree turn about z are
                        // the same in every Instantiate call here.
                        Instantiate(current, new Vector3(worldMouse.x, (worldMouse.y - 0.35f), 800), Quaternion.Euler(0, 0, 180));
                        // The new copy returned by Instantiate is not kept. rotation_selection
                        // instead receives the hit of a 100-unit ray through the cursor, written
                        // straight into its @object field, and then selected is set. On a miss,
                        // @object gets a default hit and selected is still set. This needs a
                        // rotation_selection component on this same object.
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 0.2f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.2f) - (Screen.width * 0.04f)), (Screen.height * 0.16f)), Lramp))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        // The L-ramp goes through Grid.StartGrid instead, with the cursor rounded
                        // to whole world units: a cursor at (3.6, -1.2) passes (4, -1). The
                        // rotation is passed as Euler angles, and rotation_selection is not told
                        // about this spawn.
                        current = item2;
                        ((Grid)this.gameObject.GetComponent(typeof(Grid))).StartGrid(new Vector2(Mathf.Round(worldMouse.x), Mathf.Round(worldMouse.y)), current, new Vector3(0, 0, 180));
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 0.4f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.2f) - (Screen.width * 0.04f)), (Screen.height * 0.16f)), bridge))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item3;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 0.6f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.2f) - (Screen.width * 0.04f)), (Screen.height * 0.16f)), block))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item0;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 0.8f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.2f) - (Screen.width * 0.04f)), (Screen.height * 0.16f)), magnet))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item4;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                // The second page starts one screen width plus boxX from the left, so it is
                // visible only while boxX is near -Screen.width. Its cells are 4% wide and 6% high
                // on a 4% grid. At 1000 by 600 with boxX at -1000, this button sits at x 20 and y
                // boxY + 12, sized 40 by 36.
                if (GUI.RepeatButton(new Rect((((Screen.width * 1) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), rockcap01))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item5;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                // The TILT buttons are small text buttons, 3% wide and 2% high, tucked beside the
                // image cells, and each spawns its own prefab. This one starts at 1.06 widths,
                // just right of the rockcap01 cell, which ends there.
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.04f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.04f) - (Screen.width * 0.01f)), (Screen.height * 0.02f)), "TILT"))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item6;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                // Second-page rows are 6% of the height apart, with tops at boxY plus 2%, 8% and
                // 14%. The third row therefore ends exactly at the strip's bottom edge, 20% below
                // boxY.
                if (GUI.RepeatButton(new Rect((((Screen.width * 1) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), rockcap01m))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item7;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.04f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.04f) - (Screen.width * 0.01f)), (Screen.height * 0.02f)), "TILT"))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item8;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.08f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), rockcap02))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item9;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.08f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), rockcap02m))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item11;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.12f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.04f) - (Screen.width * 0.01f)), (Screen.height * 0.02f)), "TILT"))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item10;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.12f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.04f) - (Screen.width * 0.01f)), (Screen.height * 0.04f)), "TILT"))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item12;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.16f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), rockcap03))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item13;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.16f) + boxX) + (Screen.width * 0.06f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.04f) - (Screen.width * 0.01f)), (Screen.height * 0.04f)), "TILT"))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item14;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.16f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), rockcap03m))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item15;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.16f) + boxX) + (Screen.width * 0.06f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.04f) - (Screen.width * 0.01f)), (Screen.height * 0.04f)), "TILT"))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item16;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                // The next group starts at 1.6 widths. With the second page showing, its first
                // cell lands at 62% of the screen, and its columns step by 4% up to a last cell
                // ending at 98% of the width.
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), squareblocky))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item17;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.06f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), squareblockym))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item18;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.1f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), squarecraggy))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item19;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.14f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), squarecraggym))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item20;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.18f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), squaresmooth))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item21;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.22f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), squaresmoothm))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item22;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.26f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), triblocky))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item23;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.3f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), triblocky))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item24;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.34f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), triblockym))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item26;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), triblockym))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item25;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.06f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), trismooth))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item30;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.1f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), trismooth))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item31;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.14f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), trismoothm))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item33;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.18f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), trismoothm))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item32;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                // The gem buttons take the bottom row of this group, one per column, starting at
                // the left edge.
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.14f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), ruby))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item35;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.06f)), (boxY + (Screen.height * 0.14f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), emerald))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item34;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.1f)), (boxY + (Screen.height * 0.14f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), sapphire))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item36;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.14f)), (boxY + (Screen.height * 0.14f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), diamond))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item37;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.18f)), (boxY + (Screen.height * 0.14f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), amethyst))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item38;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.22f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), tricraggy))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item27;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.26f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), tricraggy))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item39;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.3f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), tricraggym))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item29;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.34f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), tricraggym))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item28;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.34f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), tricraggym))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item28;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                // The arch buttons fill three columns from 1.26 to 1.38 widths, to the right of
                // the rockcap group and its TILT buttons, each with an upper and a lower cell.
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.24f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), archblocky))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item40;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.24f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), archblockym))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item41;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.28f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), archcraggy))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item42;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.28f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), archcraggym))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item43;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.32f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.02f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), archsmooth))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item44;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.32f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.08f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), archsmoothm))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item45;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                // The cap buttons continue the bottom row to the right of the gems, in the same
                // columns the second row uses for the craggy triangles.
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.22f)), (boxY + (Screen.height * 0.14f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), cap1short))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item46;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.26f)), (boxY + (Screen.height * 0.14f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), cap1mshort))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item47;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.3f)), (boxY + (Screen.height * 0.14f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), cap3short))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item48;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.6f) + boxX) + (Screen.width * 0.34f)), (boxY + (Screen.height * 0.14f)), ((Screen.width * 0.08f) - (Screen.width * 0.04f)), (Screen.height * 0.06f)), cap3mshort))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item49;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                // This and the next two TILT buttons sit 2% lower than their partners at 1.04 and
                // 1.12 widths, filling the gaps directly beneath the first-row and second-row TILT
                // buttons.
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.04f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.04f)), ((Screen.width * 0.04f) - (Screen.width * 0.01f)), (Screen.height * 0.02f)), "TILT"))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item50;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.04f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.1f)), ((Screen.width * 0.04f) - (Screen.width * 0.01f)), (Screen.height * 0.02f)), "TILT"))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item51;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
                if (GUI.RepeatButton(new Rect((((Screen.width * 1.12f) + boxX) + (Screen.width * 0.02f)), (boxY + (Screen.height * 0.04f)), ((Screen.width * 0.04f) - (Screen.width * 0.01f)), (Screen.height * 0.02f)), "TILT"))
                {
                    if (canSpawn)
                    {
                        canSpawn = false;
                        current = item52;
                        Instantiate(current, new Vector3(worldMouse.x, worldMouse.y, 800), Quaternion.Euler(0, 0, 180));
                        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).@object, 100);
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).selected = true;
                    }
                }
            }
            else
            {
                // Pause menu, drawn whenever running is false outside victory and the menu flag.
                // Its panel runs from 20% to 80% of the height, and its three buttons are stacked
                // 19% apart, at 23%, 42% and 61% of the height.
                GUI.Box(new Rect((Screen.width * 0.3f), (Screen.height * 0.2f), (Screen.width * 0.4f), (Screen.height * 0.6f)), "Paused");
                if (GUI.Button(new Rect((Screen.width * 0.35f), ((Screen.height * 0.2f) + (Screen.height * 0.03f)), (Screen.width * 0.3f), (Screen.height * 0.16f)), "Resume"))
                {
                    // Resume restores speed the way PauseQuick does, but leaves the SFX volume as
                    // it was.
                    running = true;
                    Time.timeScale = 1;
                }
                // A RepeatButton reports true while held, so this reloads as soon as it is
                // pressed. The reload runs Start again, which sets the time scale back to 1.
                if (GUI.RepeatButton(new Rect((Screen.width * 0.35f), ((Screen.height * 0.23f) + (Screen.height * 0.19f)), (Screen.width * 0.3f), (Screen.height * 0.16f)), "Restart"))
                {
                    Application.LoadLevel(Application.loadedLevel);
                }
                if (GUI.Button(new Rect((Screen.width * 0.35f), ((Screen.height * 0.23f) + (Screen.height * 0.38f)), (Screen.width * 0.3f), (Screen.height * 0.16f)), "Quit to Menu"))
                {
                    Application.LoadLevel("main_menu");
                }
            }
        }
    }
}
