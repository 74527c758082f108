/*
 * Reads per-frame hotkeys according to gameState: in state 1 they spawn bombs, set fuse or chain
 * values, switch bomb types, change time scale and volumes, toggle hints and magnets, and clear
 * tools, while other states handle only pause and upgrade keys. Placed bombs live in a fixed
 * 12-slot bombs array kept by RegisterBomb and DeregisterBomb, each followed by UpdateRedFuse, and
 * CheckBombSpeed polls their speed to lock tool clicks. Money and rank are stored in PlayerPrefs,
 * and spawns and refunds feed CashChangeAnimation. CheckVictory and CheckFail count remaining ore
 * and start drop-down coroutines, which like the other slide animations advance on real time so
 * they keep moving while timeScale is 0.
 */
using System;
using UnityEngine;
using System.Collections;

public partial class Game_Manager : MonoBehaviour
{
    /// <summary>
    /// Dispatches keyboard input by gameState each frame. State 1 handles every play hotkey and
    /// re-enables tool clicks unless bombs are moving. Any other state first turns tool clicks off;
    /// after that, state 2 listens only for Escape and state 4 for the upgrade key and Escape. Key
    /// rebinding and the aspect value are updated after the branch, so they run in every state.
    /// </summary>
    public virtual void Update()
    {
        if (this.gameState == 1)
        {
            // The dispenser's Spawn runs whenever the key is pressed and the dispenser allows it.
            // The effect, the spawn sound and a negative cash animation follow only when saved
            // money is at least the perSpawnCost of the type in current_preview.
            if (Input.GetKeyDown(this.input_manager.spawnBomb) && this.dispenser.can_spawn)
            {
                this.dispenser.Spawn();
                if (PlayerPrefs.GetInt("money", 0) >= this.upgradeList.getBombType(this.current_preview).perSpawnCost)
                {
                    UnityEngine.Object.Instantiate(this.dispenser.dispenser_FX, this.dispenser.transform.position, Quaternion.identity);
                    this.dispenser.audio.clip = this.dispenser.Spawn_sound;
                    this.dispenser.audio.Play();
                    // Stopping by name before restarting keeps a single CashChangeAnimation
                    // running; StopCoroutine with a string only affects coroutines started with
                    // that same string, which is how it is started here.
                    StopCoroutine("CashChangeAnimation");
                    StartCoroutine("CashChangeAnimation", this.upgradeList.getBombType(this.current_preview).perSpawnCost * -1);
                }
            }
            // Digit keys 1 to 9 share one pattern. Holding either modifier sets the fuse time on
            // both this manager and the dispenser; otherwise the digit becomes the dispenser's
            // bomb_chain. A click plays in both cases at the saved effects volume.
            if (Input.GetKeyDown("1"))
            {
                if (Input.GetKey(this.input_manager.modifier) || Input.GetKey(this.input_manager.alt_mod))
                {
                    this.fuse_time = 1;
                    this.dispenser.SetFuse(1);
                }
                else
                {
                    this.dispenser.bomb_chain = 1;
                }
                this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
            }
            if (Input.GetKeyDown("2"))
            {
                if (Input.GetKey(this.input_manager.modifier) || Input.GetKey(this.input_manager.alt_mod))
                {
                    this.fuse_time = 2;
                    this.dispenser.SetFuse(2);
                }
                else
                {
                    this.dispenser.bomb_chain = 2;
                }
                this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
            }
            if (Input.GetKeyDown("3"))
            {
                if (Input.GetKey(this.input_manager.modifier) || Input.GetKey(this.input_manager.alt_mod))
                {
                    this.fuse_time = 3;
                    this.dispenser.SetFuse(3);
                }
                else
                {
                    this.dispenser.bomb_chain = 3;
                }
                this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
            }
            if (Input.GetKeyDown("4"))
            {
                if (Input.GetKey(this.input_manager.modifier) || Input.GetKey(this.input_manager.alt_mod))
                {
                    this.fuse_time = 4;
                    this.dispenser.SetFuse(4);
                }
                else
                {
                    this.dispenser.bomb_chain = 4;
                }
                this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
            }
            if (Input.GetKeyDown("5"))
            {
                if (Input.GetKey(this.input_manager.modifier) || Input.GetKey(this.input_manager.alt_mod))
                {
                    this.fuse_time = 5;
                    this.dispenser.SetFuse(5);
                }
                else
                {
                    this.dispenser.bomb_chain = 5;
                }
                this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
            }
            if (Input.GetKeyDown("6"))
            {
                if (Input.GetKey(this.input_manager.modifier) || Input.GetKey(this.input_manager.alt_mod))
                {
                    this.fuse_time = 6;
                    this.dispenser.SetFuse(6);
                }
                else
                {
                    this.dispenser.bomb_chain = 6;
                }
                this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
            }
            if (Input.GetKeyDown("7"))
            {
                if (Input.GetKey(this.input_manager.modifier) || Input.GetKey(this.input_manager.alt_mod))
                {
                    this.fuse_time = 7;
                    this.dispenser.SetFuse(7);
                }
                else
                {
                    this.dispenser.bomb_chain = 7;
                }
                this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
            }
            if (Input.GetKeyDown("8"))
            {
                if (Input.GetKey(this.input_manager.modifier) || Input.GetKey(this.input_manager.alt_mod))
                {
                    this.fuse_time = 8;
                    this.dispenser.SetFuse(8);
                }
                else
                {
                    this.dispenser.bomb_chain = 8;
                }
                this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
            }
            if (Input.GetKeyDown("9"))
            {
                if (Input.GetKey(this.input_manager.modifier) || Input.GetKey(this.input_manager.alt_mod))
                {
                    this.fuse_time = 9;
                    this.dispenser.SetFuse(9);
                }
                else
                {
                    this.dispenser.bomb_chain = 9;
                }
                this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                this.PauseQuick();
            }
            // Each selection key switches the dispenser and sets current_preview to the same
            // index, so the spawn cost check above reads the chosen type. A key is ignored unless
            // upgradeList's status test for that index passes.
            if (Input.GetKeyDown(input_manager.selectStandardBomb) && this.upgradeList.bombTypes[0].status == 1)
            {
                this.dispenser.ChangeBomb(0);
                this.current_preview = 0;
            }
            if (Input.GetKeyDown(input_manager.selectDynamite) && this.upgradeList.bombTypes[1].status != -1)
            {
                this.dispenser.ChangeBomb(1);
                this.current_preview = 1;
            }
            if (Input.GetKeyDown(input_manager.selectLitterbug) && this.upgradeList.bombTypes[2].status == 1)
            {
                this.dispenser.ChangeBomb(2);
                this.current_preview = 2;
            }
            if (Input.GetKeyDown(input_manager.selectWARP) && this.upgradeList.bombTypes[3].status == 1)
            {
                this.dispenser.ChangeBomb(3);
                this.current_preview = 3;
            }
            // Speed keys double or halve Time.timeScale within limits. Starting from 1, speed-up
            // gives 2 and then stops because 2 is not below 2, while slow-down gives 0.5, 0.25 and
            // 0.125 and then stops. gameSpeed mirrors the new scale, and a popup shows it, e.g.
            // "Game Speed: 0.5x".
            if (Input.GetKeyDown(this.input_manager.speedUp))
            {
                if (Time.timeScale < 2)
                {
                    Time.timeScale = Time.timeScale * 2;
                    this.gameSpeed = Time.timeScale;
                    this.popupMessage = "Game Speed: " + Time.timeScale + "x";
                    // The running PopupTimer is stopped and popupTimer set before it starts again,
                    // so only the newest message's timer runs; every popup below uses this
                    // pattern.
                    StopCoroutine("PopupTimer");
                    this.popupTimer = 0.5f;
                    StartCoroutine("PopupTimer");
                }
            }
            if (Input.GetKeyDown(this.input_manager.slowDown))
            {
                if (Time.timeScale > 0.125f)
                {
                    Time.timeScale = Time.timeScale / 2;
                    this.gameSpeed = Time.timeScale;
                    this.popupMessage = "Game Speed: " + Time.timeScale + "x";
                    StopCoroutine("PopupTimer");
                    this.popupTimer = 0.5f;
                    StartCoroutine("PopupTimer");
                }
            }
            if (Input.GetKeyDown(this.input_manager.upgradeMenu))
            {
                this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                this.PauseQuick(4);
            }
            if (Input.GetKeyDown(input_manager.bombSelMenu))
            {
                this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                this.show_bombs = !this.show_bombs;
            }
            // With a modifier held, the volume keys step the effects volume by 0.1 in PlayerPrefs
            // and read it back into this AudioSource, so the saved value and the live volume stay
            // equal. Without a modifier, the jukebox changes the music and the popup reads
            // Music_Volume back from PlayerPrefs. The popup rounds to a percent, so 0.7 shows as
            // 70%.
            if (Input.GetKeyDown(this.input_manager.volumeDown))
            {
                if (Input.GetKey(this.input_manager.modifier) || Input.GetKey(this.input_manager.alt_mod))
                {
                    // The step is skipped once the volume reaches 0, but the value is still read
                    // back and shown.
                    if (this.audio.volume > 0)
                    {
                        PlayerPrefs.SetFloat("SFX_Volume", this.audio.volume - 0.1f);
                    }
                    this.audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1f);
                    this.popupMessage = "Effects Volume: " + Mathf.Round(100 * PlayerPrefs.GetFloat("SFX_Volume", 1f)) + "%";
                    StopCoroutine("PopupTimer");
                    this.popupTimer = 0.5f;
                    StartCoroutine("PopupTimer");
                }
                else
                {
                    jukebox.VolumeDown();
                    this.popupMessage = "Music Volume: " + Mathf.Round(100 * PlayerPrefs.GetFloat("Music_Volume", 1f)) + "%";
                    StopCoroutine("PopupTimer");
                    this.popupTimer = 0.5f;
                    StartCoroutine("PopupTimer");
                }
            }
            if (Input.GetKeyDown(this.input_manager.volumeUp))
            {
                if (Input.GetKey(this.input_manager.modifier) || Input.GetKey(this.input_manager.alt_mod))
                {
                    if (this.audio.volume < 1)
                    {
                        PlayerPrefs.SetFloat("SFX_Volume", this.audio.volume + 0.1f);
                    }
                    this.audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1f);
                    this.popupMessage = "Effects Volume: " + Mathf.Round(100 * PlayerPrefs.GetFloat("SFX_Volume", 1f)) + "%";
                    StopCoroutine("PopupTimer");
                    this.popupTimer = 0.5f;
                    StartCoroutine("PopupTimer");
                }
                else
                {
                    jukebox.VolumeUp();
                    this.popupMessage = "Music Volume: " + Mathf.Round(100 * PlayerPrefs.GetFloat("Music_Volume", 1f)) + "%";
                    StopCoroutine("PopupTimer");
                    this.popupTimer = 0.5f;
                    StartCoroutine("PopupTimer");
                }
            }
            if (Input.GetKeyDown(this.input_manager.skipTrack))
            {
                jukebox.SkipTrack();
            }
            // The hint key toggles on hints_active. Turning hints on first checks a per-level
            // PlayerPrefs flag whose key is built from the scene name. If hints were never bought
            // and money covers hint_cost, a purchase dialog opens instead of the hints.
            if (Input.GetKeyDown(input_manager.hintHotkey))
            {
                if (!hints_active)
                {
                    this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                    if (PlayerPrefs.GetInt(Application.loadedLevelName + "hints_purchased", 0) == 0)
                    {
                        if (PlayerPrefs.GetInt("money", 0) >= this.level_properties.hint_cost)
                        {
                            // hintParameters bundles the action name and an id array for
                            // WaitForConfirmation. While the dialog is up, scrolling is blocked,
                            // time stops with timeScale 0 and gameState becomes 4, so the play
                            // branch stops reading keys.
                            string[] hintsID = ",".Split(new char[] { ',' });
                            object[] hintParameters = { "BuyHints", hintsID };
                            this.dialogInfo = new string[] { "Hints", "Reveal helpful clues across this cave to assist in reaching those hard to get ores.", string.Empty + this.level_properties.hint_cost };
                            this.dialogActive = true;

                            StartCoroutine("WaitForConfirmation", hintParameters);
                            this.camera_controller.can_scroll = false;
                            Time.timeScale = 0;
                            this.gameState = 4;
                        }
                        else
                        {
                            // Too little money for a hint purchase only plays the invalid sound;
                            // nothing else changes.
                            this.audio.PlayOneShot(invalidSound, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                        }
                    }
                    else
                    {
                        // Once hints are bought, every non-null object in the level's
                        // trigger_hints is activated. hints_active becomes true only if at least
                        // one entry was non-null, so an empty list leaves the toggle off.
                        int i = 0;
                        GameObject[] hints = this.level_properties.trigger_hints;
                        int hintCount = hints.Length;
                        while (i < hintCount)
                        {
                            if (!(hints[i] == null))
                            {
                                hints[i].SetActive(true);
                                this.hints_active = true;
                            }
                            i++;
                        }
                    }
                }
                else
                {
                    this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                    // Turning hints off searches by the Hint tag instead of trigger_hints;
                    // FindGameObjectsWithTag returns only active objects, so the objects found are
                    // exactly those to hide.
                    GameObject[] activeHints = GameObject.FindGameObjectsWithTag("Hint");
                    int i = 0;
                    int activeHintCount = activeHints.Length;
                    while (i < activeHintCount)
                    {
                        if (!(activeHints[i] == null))
                        {
                            activeHints[i].SetActive(false);
                        }
                        i++;
                    }
                    this.hints_active = false;
                }
            }
            // Magnets are found among Tool-tagged objects by their instantiated name, which Unity
            // gives a (Clone) suffix. Every match gets Activate or Deactivate, and magnets_active
            // flips to match.
            if (Input.GetKeyDown(this.input_manager.magnetToggle))
            {
                if (!magnets_active)
                {
                    this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                    int i = 0;
                    GameObject[] magnets = GameObject.FindGameObjectsWithTag("Tool");
                    int magnetCount = magnets.Length;
                    while (i < magnetCount)
                    {
                        if (magnets[i].name == "magnet_prefab(Clone)")
                        {
                            ((Magnet)magnets[i].GetComponent(typeof(Magnet))).Activate();
                        }
                        i++;
                    }
                    this.magnets_active = true;
                }
                else
                {
                    this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                    int i = 0;
                    GameObject[] magnets = GameObject.FindGameObjectsWithTag("Tool");
                    int magnetCount = magnets.Length;
                    while (i < magnetCount)
                    {
                        if (magnets[i].name == "magnet_prefab(Clone)")
                        {
                            ((Magnet)magnets[i].GetComponent(typeof(Magnet))).Deactivate();
                        }
                        i++;
                    }
                    this.magnets_active = false;
                }
            }
            // With a modifier, every slot of the bombs array is refunded and then deregistered, so
            // the refund is paid before DeregisterBomb destroys the object; RefundBomb does
            // nothing for empty slots. Without a modifier, every Tool-tagged object is passed to
            // Delete on this object's rotation_selection component.
            if (Input.GetKeyDown(input_manager.toolReset))
            {
                if (Input.GetKey(this.input_manager.modifier) || Input.GetKey(this.input_manager.alt_mod))
                {
                    this.audio.PlayOneShot(this.delete_sound, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                    int i = 0;
                    GameObject[] placedBombs = this.bombs;
                    int placedBombCount = placedBombs.Length;
                    while (i < placedBombCount)
                    {
                        this.RefundBomb(placedBombs[i]);
                        this.DeregisterBomb(placedBombs[i]);
                        i++;
                    }
                }
                else
                {
                    this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                    this.audio.PlayOneShot(this.delete_sound, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                    int i = 0;
                    GameObject[] tools = GameObject.FindGameObjectsWithTag("Tool");
                    int toolCount = tools.Length;
                    while (i < toolCount)
                    {
                        ((rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection))).Delete(tools[i]);
                        i++;
                    }
                }
            }
            // Runs only when the saved devMode flag is 1 and backquote is held: C adds 100 to
            // saved money and R adds one to saved rank.
            if (PlayerPrefs.GetInt("devMode", 0) == 1 && Input.GetKey(KeyCode.BackQuote))
            {
                if (Input.GetKeyDown(KeyCode.C))
                {
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) + 100);
                    print("free cash");
                }
                if (Input.GetKeyDown(KeyCode.R))
                {
                    PlayerPrefs.SetInt("rank", PlayerPrefs.GetInt("rank", 0) + 1);
                    print("free rank");
                }
            }
            if (Input.GetKeyDown(this.bound))
            {
            }
            // upgrade_slide is reset every play frame to about 0.807 of the screen height,
            // truncated to int; at 1080 pixels that is 810 + 61.668, giving 871. UpgradeAnimation
            // later slides it down to 0.
            this.upgrade_slide = (int)(Screen.height * 0.75f + Screen.height * 0.0571f);
            // Clicks are turned back on here only while CheckBombSpeed has not set toolsLocked.
            if (this.tool_manager != null && !this.toolsLocked)
            {
                this.tool_manager.processClicks = true;
            }
        }
        else
        {
            // Outside state 1, tool clicks are switched off before any state-specific key
            // handling.
            if (this.tool_manager != null)
            {
                this.tool_manager.processClicks = false;
            }
            if (this.gameState == 2)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    this.PauseQuick();
                }
            }
            else if (this.gameState != 3)
            {
                if (this.gameState == 4)
                {
                    if (Input.GetKeyDown(this.input_manager.upgradeMenu))
                    {
                        this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                        PauseQuick(4);
                    }
                    // In state 4, Escape also stops and un-loops this AudioSource before the click
                    // plays, then makes the same PauseQuick(4) call as the upgrade key.
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        audio.Stop();
                        audio.loop = false;
                        this.audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                        PauseQuick(4);
                    }
                    tool_manager.processClicks = false;
                }
            }
        }
        // Key rebinding runs only while options are shown, a key name is waiting in changingKey
        // and BindKey returns a non-empty result for it.
        if (this.showOptions && this.changingKey != String.Empty && BindKey(this.changingKey) != String.Empty)
        {
            this.UpdateKeys();
        }
        // aspect simplifies to 2 / (width / height + 1); for 1920 by 1080 that is 2 / 2.778, about
        // 0.72, and for a square screen exactly 1.
        this.aspect = 2 / ((float)Screen.width / (float)Screen.height - 1 + 2);
    }

    public virtual void SetGameState(int n)
    {
        this.gameState = n;
    }

    /// <summary>
    /// Polls every half second of scaled time, so it waits while timeScale is 0. toolsLocked is
    /// cleared at the start of each pass and set again if any registered bomb's rigidbody speed
    /// exceeds bombSpeedThreshold. Locked tools are forced to drop; otherwise clicks are
    /// re-enabled. With devMode 1 the check is skipped and toolsLocked stays false.
    /// </summary>
    public virtual IEnumerator CheckBombSpeed()
    {
        while (true)
        {
            this.toolsLocked = false;
            if (PlayerPrefs.GetInt("devMode", 0) == 0)
            {
                for (int i = 0; i < this.bombs.Length; i++)
                {
                    if (this.bombs[i] != null)
                    {
                        if (!(this.bombs[i].rigidbody.velocity.magnitude <= this.bombSpeedThreshold))
                        {
                            this.toolsLocked = true;
                        }
                    }
                }
                if (this.toolsLocked)
                {
                    this.tool_manager.ForceDrop();
                }
                else
                {
                    this.tool_manager.processClicks = true;
                }
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Stores the bomb in the first empty slot of the fixed 12-slot bombs array. If all 12 slots
    /// are taken, the bomb is destroyed and an error printed. UpdateRedFuse runs afterwards in both
    /// cases, so the red fuse is recomputed after every registration.
    /// </summary>
    public virtual void RegisterBomb(GameObject bomb)
    {
        bool accepted = false;
        int i = 0;
        while (!accepted)
        {
            if (this.bombs[i] == null)
            {
                this.bombs[i] = bomb;
                accepted = true;
            }
            else
            {
                i++;
                if (i == 12)
                {
                    print("ERROR(register): CANNOT REGISTER BOMB, DELETING");
                    UnityEngine.Object.Destroy(bomb);
                    accepted = true;
                }
            }
        }
        this.UpdateRedFuse();
    }

    /// <summary>
    /// Finds the bomb by reference, empties its slot and destroys it. If none of the 12 slots holds
    /// it, only an error is printed and the object is left alone. The red fuse is recomputed either
    /// way.
    /// </summary>
    public virtual void DeregisterBomb(GameObject bomb)
    {
        bool found = false;
        int i = 0;
        while (!found)
        {
            if (bomb == this.bombs[i])
            {
                this.bombs[i] = null;
                UnityEngine.Object.Destroy(bomb);
                found = true;
                i++;
            }
            else
            {
                i++;
                if (i == 12)
                {
                    print("ERROR(deregister): BOMB WAS NOT REGISTERED, EXITING FUNCTION");
                    found = true;
                }
            }
        }
        this.UpdateRedFuse();
    }

    /// <summary>
    /// Credits saved money with the perSpawnCost of the type matched from the instantiated name:
    /// standard bomb 0, Dynamite 1, Litterbug 2, WARP_Drum 3. Each credit restarts
    /// CashChangeAnimation with a positive amount, the counterpart of the negative amount used when
    /// spawning. Null input does nothing; an unmatched name still refreshes the scoreboard and HUD.
    /// </summary>
    public virtual void RefundBomb(GameObject bomb)
    {
        if (bomb != null)
        {
            if (bomb.name == "bomb_prefab(Clone)")
            {
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) + upgradeList.getBombType(0).perSpawnCost);
                StopCoroutine("CashChangeAnimation");
                StartCoroutine("CashChangeAnimation", upgradeList.getBombType(0).perSpawnCost);
            }
            else if (bomb.name == "Dynamite(Clone)")
            {
                // Dynamite is refunded only while unused. Its sticks must equal the full count,
                // which is 5 normally or 8 when upgrade 0 of type 1 has status 2, so a stick
                // bundle with 7 of 8 left earns nothing.
                int sticks = 5;
                if (upgradeList.getBombUpgrade(1, 0).status == 2)
                {
                    sticks = 8;
                }
                if (((Dynamite)bomb.GetComponent(typeof(Dynamite))).sticks == sticks)
                {
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) + upgradeList.getBombType(1).perSpawnCost);
                    StopCoroutine("CashChangeAnimation");
                    StartCoroutine("CashChangeAnimation", upgradeList.getBombType(1).perSpawnCost);
                }
            }
            else if (bomb.name == "Litterbug(Clone)")
            {
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) + upgradeList.getBombType(2).perSpawnCost);
                StopCoroutine("CashChangeAnimation");
                StartCoroutine("CashChangeAnimation", upgradeList.getBombType(2).perSpawnCost);
            }
            else if (bomb.name == "WARP_Drum(Clone)")
            {
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) + upgradeList.getBombType(3).perSpawnCost);
                StopCoroutine("CashChangeAnimation");
                StartCoroutine("CashChangeAnimation", upgradeList.getBombType(3).perSpawnCost);
            }
            scoreBoard.Refresh();
            UpdateMoneyHud();
        }
    }

    /// <summary>
    /// Chooses the single bomb whose red fuse is activated. The first loop takes the first non-null
    /// slot as the starting candidate. The second loop compares the other slots and replaces the
    /// candidate only on a strictly smaller Priority value, so ties keep the lower slot. For
    /// example, priorities 3 in slot 0, 1 in slot 2 and 1 in slot 5 choose slot 2. With no bombs it
    /// prints an error and activates nothing.
    /// </summary>
    public virtual void UpdateRedFuse()
    {
        int i = 0;
        this.redBomb = null;
        while (redBomb == null && i < 12)
        {
            if (bombs[i] != null)
            {
                redBomb = bombs[i];
            }
            else
            {
                i++;
                if (i == 12)
                {
                    print("ERROR(updatefuse): NO VALID BOMBS ON FIELD");
                }
            }
        }
        i = 1;
        while (i < 12)
        {
            if (bombs[i] != null)
            {
                if (!(((Priority)redBomb.GetComponent(typeof(Priority))).priority <= ((Priority)bombs[i].GetComponent(typeof(Priority))).priority))
                {
                    redBomb = bombs[i];
                }
            }
            i++;
        }
        if (redBomb != null)
        {
            ((Bomb_Default)redBomb.GetComponent(typeof(Bomb_Default))).ActivateRedFuse();
        }
    }
    /// <summary>
    /// Does nothing while gameState is 0. Otherwise it starts XPAnimation toward xp plus round_xp
    /// and counts the remaining Ore and Special_Ore tagged objects; a combined total of exactly 1
    /// ends the round as a victory.
    /// </summary>
    public virtual void CheckVictory()
    {
        if (gameState != 0)
        {
            StartCoroutine(XPAnimation(scoreBoard.xp + scoreBoard.round_xp));
            GameObject[] oreRemaining = GameObject.FindGameObjectsWithTag("Ore");
            GameObject[] specialRemaining = GameObject.FindGameObjectsWithTag("Special_Ore");
            this.UpdateMoneyHud();
            if (((oreRemaining.Length + specialRemaining.Length) == 1))
            {
                // Victory sets state 3, stops the jukebox, disables tool input and scrolling,
                // records the level as beaten, applies the round score and saves next_level for
                // continuing. victory_drop_down starts at five screen heights so that
                // VictoryAnimation can slide it down.
                this.victory_drop_down = Screen.height * 5;
                StartCoroutine_Auto(this.jukebox.StopJukebox());
                StartCoroutine("VictoryAnimation");
                this.gameState = 3;
                this.tool_manager.enabled = false;
                this.camera_controller.can_scroll = false;
                PlayerPrefs.SetInt(Application.loadedLevelName + "beat", 1);
                this.scoreBoard.ApplyRoundScore();

                // Rank rises when xp plus round_xp minus replay_offset exceeds the next rank's
                // threshold. For example, 400 + 150 - 0 = 550 against a Ranks[rank + 1] of 500
                // promotes once and saves the new rank.
                if (scoreBoard.xp + scoreBoard.round_xp - replay_offset > game_properties.Ranks[scoreBoard.rank + 1])
                {
                    scoreBoard.rank = scoreBoard.rank + 1;
                    PlayerPrefs.SetInt("rank", scoreBoard.rank);
                    this.GetRankUpItems();
                    rankUp = true;
                }
                PlayerPrefs.SetString("demo_Continue_level", level_properties.next_level);
            }
            else if (scoreBoard.xp + scoreBoard.round_xp - replay_offset > game_properties.Ranks[scoreBoard.rank + 1] && !rankUp)
            {
                // Before victory, crossing the same threshold only plays the rank-up sound and
                // shows a 2.5 second popup. The rank itself is not changed here, and rankUp stops
                // the popup from repeating.
                this.audio.PlayOneShot(rankUpSound, PlayerPrefs.GetFloat("SFX_Volume", 1f));
                this.popupMessage = "Rank Up!";
                StopCoroutine("PopupTimer");
                this.popupTimer = 2.5f;
                StartCoroutine("PopupTimer");
                rankUp = true;
            }
        }
    }
    /// <summary>
    /// After the level's additional delay, starts the pause fade and eases victory_drop_down to 0
    /// with SmoothDamp. Each step is timed with realtimeSinceStartup, so the panel still moves
    /// while timeScale is 0. The victory sound plays once the panel arrives.
    /// </summary>
    public virtual IEnumerator VictoryAnimation()
    {
        yield return new WaitForSeconds(level_properties.additional_victory_delay);
        StartCoroutine(PauseFade());
        float lastFrameTime = Time.realtimeSinceStartup;
        yield return null;
        float v = 0;
        while (this.victory_drop_down > 0)
        {
            // Frames where no real time has passed are skipped, so SmoothDamp never receives a
            // zero delta.
            if (!(Time.realtimeSinceStartup <= lastFrameTime))
            {
                // Casting to int truncates toward zero, so once the eased value falls below 1 it
                // becomes 0 and the loop ends instead of approaching 0 forever; the other int
                // slides rely on the same effect.
                this.victory_drop_down = (int)Mathf.SmoothDamp(this.victory_drop_down, 0, ref v, 0.8f, Mathf.Infinity, (Time.realtimeSinceStartup - lastFrameTime));
                lastFrameTime = Time.realtimeSinceStartup;
            }
            yield return null;
        }
        this.audio.PlayOneShot(this.victory_sound, PlayerPrefs.GetFloat("SFX_Volume", 1f));
    }

    /// <summary>
    /// With one Ore or Special_Ore left in total, starts FailAnimation; otherwise shows an "Ore
    /// Lost" popup for 2.5 seconds.
    /// </summary>
    public virtual void CheckFail()
    {
        GameObject[] oreRemaining = GameObject.FindGameObjectsWithTag("Ore");
        GameObject[] specialRemaining = GameObject.FindGameObjectsWithTag("Special_Ore");
        print("fouind " + oreRemaining.Length + specialRemaining.Length);
        if (oreRemaining.Length + specialRemaining.Length == 1)
        {
            StartCoroutine(this.FailAnimation());
        }
        else
        {
            this.popupMessage = "Ore Lost";
            StopCoroutine("PopupTimer");
            this.popupTimer = 2.5f;
            StartCoroutine("PopupTimer");
        }
    }

    /// <summary>
    /// Sets gameState to 6 first, so from then on Update only turns tool clicks off. It then slides
    /// fail_drop_down from six screen heights to 0 with the same real-time easing as
    /// VictoryAnimation.
    /// </summary>
    public virtual IEnumerator FailAnimation()
    {
        this.gameState = 6;
        this.fail_drop_down = Screen.height * 6;
        StartCoroutine_Auto(this.PauseFade());
        float lastFrameTime = Time.realtimeSinceStartup;
        yield return null;
        float v = 0;
        while (this.fail_drop_down > 0)
        {
            if (!(Time.realtimeSinceStartup <= lastFrameTime))
            {
                this.fail_drop_down = (int)Mathf.SmoothDamp(this.fail_drop_down, 0, ref v, 0.8f, Mathf.Infinity, (Time.realtimeSinceStartup - lastFrameTime));
                lastFrameTime = Time.realtimeSinceStartup;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Stops a running UpgradeReverseAnimation, then eases upgrade_slide to 0 in real time with a
    /// 0.1 smoothing time. At the end it pins upgrade_slide to 0 and sets gameState to 4.
    /// </summary>
    public virtual IEnumerator UpgradeAnimation()
    {
        StopCoroutine("UpgradeReverseAnimation");
        float lastFrameTime = Time.realtimeSinceStartup;
        yield return null;
        float v = 0;
        while (this.upgrade_slide > 0)
        {
            if (!(Time.realtimeSinceStartup <= lastFrameTime))
            {
                this.upgrade_slide = (int)Mathf.SmoothDamp(this.upgrade_slide, 0, ref v, 0.1f, Mathf.Infinity, (Time.realtimeSinceStartup - lastFrameTime));

                lastFrameTime = Time.realtimeSinceStartup;
            }
            yield return null;
        }
        this.upgrade_slide = 0;
        this.gameState = 4;
    }

    /// <summary>
    /// Eases slot_slide down to 0 in real time; SlotReverseAnimation stops this coroutine by name.
    /// </summary>
    public virtual IEnumerator SlotAnimation()
    {
        float lastFrameTime = Time.realtimeSinceStartup;
        yield return null;
        float v = 0;
        while (this.slot_slide > 0)
        {
            if (!(Time.realtimeSinceStartup <= lastFrameTime))
            {
                this.slot_slide = (int)Mathf.SmoothDamp(this.slot_slide, 0, ref v, 0.1f, Mathf.Infinity, (Time.realtimeSinceStartup - lastFrameTime));

                lastFrameTime = Time.realtimeSinceStartup;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Eases slot_slide toward 0.75 of the screen height but exits once it passes 0.7, so the loop
    /// ends in finite time rather than on the slow tail of the approach. It then pins slot_slide to
    /// 0.7 and resets expandedType and editingSlot to -1.
    /// </summary>
    public virtual IEnumerator SlotReverseAnimation()
    {
        StopCoroutine("SlotAnimation");
        float lastFrameTime = Time.realtimeSinceStartup;
        yield return null;
        float v = 0;
        while (this.slot_slide < Screen.height * 0.7f)
        {
            if (!(Time.realtimeSinceStartup <= lastFrameTime))
            {
                this.slot_slide = (int)Mathf.SmoothDamp(this.slot_slide, Screen.height * 0.75f, ref v, 0.1f, Mathf.Infinity, (Time.realtimeSinceStartup - lastFrameTime));

                lastFrameTime = Time.realtimeSinceStartup;
            }
            yield return null;
        }
        this.slot_slide = (int)(Screen.height * 0.7f);
        this.expandedType = -1;
        this.editingSlot = -1;
    }

    /// <summary>
    /// Moves XPslider up to newXP. Aiming at 1.2 times newXP makes the eased value cross newXP
    /// instead of creeping toward it, after which XPslider is set exactly to newXP. If XPslider is
    /// already at least newXP, it is simply set to newXP after one frame.
    /// </summary>
    public virtual IEnumerator XPAnimation(int newXP)
    {
        float lastFrameTime = Time.realtimeSinceStartup;
        yield return null;
        float v = 0;
        while (this.XPslider < newXP)
        {
            if (!(Time.realtimeSinceStartup <= lastFrameTime))
            {
                this.XPslider = Mathf.SmoothDamp(this.XPslider, newXP*1.2f, ref v, 0.2f, Mathf.Infinity, (Time.realtimeSinceStartup - lastFrameTime));
                lastFrameTime = Time.realtimeSinceStartup;
            }
            yield return null;
        }
        this.XPslider = newXP;
    }
}
