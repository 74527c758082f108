/*
 * Draws and runs an options screen in Unity's immediate-mode GUI that reads settings from
 * PlayerPrefs, lets the player change them, and writes them back. Start loads the saved values and
 * launches PullUp, which slides the page in and then hands off to MouseScroll. From then on the
 * shared scroll offset is moved by the wheel and by the on-screen scrollbar, and every widget is
 * drawn at a fixed multiple of the screen height minus that offset. OnGUI switches between a
 * general options page and a keybinding page on bindingKeys; a binding button stores an id in
 * changingKey, and Update then calls BindKey each frame until a key is captured, after which
 * UpdateKeys reloads the shown names. Toggles and the UI scale are saved at once, while volumes
 * and pan speed are saved only when leaving through Escape or a back button, which then load the
 * main menu scene.
 */
using System;

using UnityEngine;

[Serializable]
public class Options_Menu : MonoBehaviour
{

    /// <summary>
    /// Styles come from the Unity Inspector as public fields. Each OnGUI call overwrites the font
    /// sizes of Apply, the FancyFont styles and resOption so they follow the screen size, and
    /// DrawConfirm overwrites ConfirmText's font size and padding.
    /// </summary>
    public GUIStyle Clipboard;
    public GUIStyle Gradient;
    public GUIStyle Back;
    public GUIStyle Slider;
    public GUIStyle Slide_tick;
    public GUIStyle CheckBox;
    public GUIStyle Scrollbar;
    public GUIStyle Title;
    public GUIStyle menu_back;
    public GUIStyle Ok;
    public GUIStyle box;
    public GUIStyle Apply;
    public GUIStyle FancyFont;
    public GUIStyle FancyFont2;
    public GUIStyle FancyFont3;
    public GUIStyle FancyFont4;
    public GUIStyle FancyFont5;
    public GUIStyle resOption;
    public GUIStyle ApplyChanges;
    public GUIStyle ResetData;
    public GUIStyle ConfirmDialog;
    public GUIStyle ConfirmYes;
    public GUIStyle ConfirmNo;
    public GUIStyle ConfirmText;

    public Texture2D resolution_tex;
    public Texture2D fullscreen_tex;
    public Texture2D quality_tex;
    public Texture2D music_vol_tex;
    public Texture2D sfx_vol_tex;
    public Texture2D menu_back_tex;

    /// <summary>
    /// The two checkbox images. The private texture fields below are set to one of these to mirror
    /// a toggle's state, and the fullscreen toggle compares its texture against them to tell when
    /// its state changed.
    /// </summary>
    public Texture2D Check_no;
    public Texture2D Check_yes;

    /// <summary>
    /// Image drawn inside each checkbox, reassigned to Check_yes or Check_no after its toggle is
    /// read. Dev_tex and Fullscreen_tex are first set in Start; the tutorial, edge scroll and trail
    /// textures are first set by OnGUI.
    /// </summary>
    Texture2D Tutorial_tex;
    Texture2D EdgeScroll_tex;
    Texture2D Fullscreen_tex;
    Texture2D Dev_tex;
    Texture2D Trail_tex;

    /// <summary>
    /// Label on the resolution button in the form width x height, e.g. "1920x1080"; showResList
    /// opens the list of resolutions beneath that button.
    /// </summary>
    string resolution;
    bool showResList, fullScreen, edgeScroll, tutorialEnabled, devEnabled, trailsEnabled;

    /// <summary>
    /// scrolling stays false until PullUp finishes, which keeps the scrollbar hidden and the wheel
    /// unread during the slide-in. scroll is the vertical offset in pixels subtracted from every
    /// widget's y; it runs from -Screen.height (page fully below view) up to Screen.height * 1.5.
    /// </summary>
    bool scrolling;
    float deltaScroll, scroll;

    /// <summary>
    /// Loop index for the resolution windows, kept as a field rather than a local.
    /// </summary>
    int r;

    /// <summary>
    /// Volumes as whole percentages from 0 to 100, while PlayerPrefs holds them as fractions from 0
    /// to 1. ScrollSpeed is the camera pan speed, 0 to 2 on its slider.
    /// </summary>
    int M_Vol, SFX_Vol;
    float ScrollSpeed;

    /// <summary>
    /// bindingKeys selects the keybinding page. Each string holds the key name saved under its
    /// PlayerPrefs key, as loaded by UpdateKeys and shown on that binding's button.
    /// </summary>
    bool bindingKeys;
    string spawnBomb, skipTrack, speedUp, slowDown, volumeUp, volumeDown, modifier, upgradeMenu, bombSelMenu, hintHotkey, magnetToggle, toolReset,
           selectStandardBomb, selectDynamite, selectLitterbug, selectWARP;
    /// <summary>
    /// Id of the binding being captured, or empty when none. BindKey saves under this id plus
    /// "Key", so the id must be the PlayerPrefs key prefix rather than the field name, e.g.
    /// "upgrades" for upgradeMenu.
    /// </summary>
    string changingKey;

    /// <summary>
    /// uiScales and uiScaleSize are parallel arrays: the label at an index names the factor at the
    /// same index, and currentScale indexes both.
    /// </summary>
    string[] uiScales;
    float[] uiScaleSize;
    int currentScale;

    /// <summary>
    /// Set to 2 / (width / height + 1), so Screen.height / aspect equals (width + height) / 2, the
    /// unit used for horizontal sizes and font sizes. At 1920x1080 aspect is about 0.72 and the
    /// unit is 1500 pixels; at 1024x768 the unit is 896.
    /// </summary>
    float aspect;

    /// <summary>
    /// Set by either reset button; while true, OnGUI draws the DrawConfirm modal window.
    /// </summary>
    bool showConfirm;

    /// <summary>
    /// Loads the saved settings into the fields, starts the slide-in, and prepares the key names
    /// and the UI scale table. The PlayerPrefs defaults apply on first run: full volumes, pan speed
    /// 1, edge scrolling, tutorial and trails on, dev mode off.
    /// </summary>
    public virtual void Start()
    {

        this.resolution = string.Empty + Screen.width + "x" + Screen.height;
        this.fullScreen = Screen.fullScreen;

        // Turns the stored fractions into whole percentages by truncation, e.g. 0.756 becomes 75.
        this.M_Vol = (int)(PlayerPrefs.GetFloat("Music_Volume", 1.0f) * 100);
        this.SFX_Vol = (int)(PlayerPrefs.GetFloat("SFX_Volume", 1.0f) * 100);

        this.ScrollSpeed = PlayerPrefs.GetFloat("scroll_speed", 1.0f);
        this.edgeScroll = PlayerPrefs.GetInt("edgeScroll", 1) == 1;
        this.tutorialEnabled = PlayerPrefs.GetInt("tutorial", 1) == 1;
        this.devEnabled = PlayerPrefs.GetInt("devMode", 0) == 1;
        this.trailsEnabled = PlayerPrefs.GetInt("trails", 1) == 1;

        if (this.devEnabled)
            this.Dev_tex = this.Check_yes;
        else
            this.Dev_tex = this.Check_no;

        this.scrolling = false;
        // The page starts one full screen height below view; PullUp moves it up to 0 and only then
        // turns scrolling on.
        this.scroll = -1 * Screen.height;
        StartCoroutine(this.PullUp());

        // Matching the texture to the current mode here matters, because OnGUI calls
        // Screen.SetResolution only when this texture disagrees with the toggle; a mismatch would
        // reapply the mode on the first frame.
        if (this.fullScreen)
            this.Fullscreen_tex = this.Check_yes;
        else
            this.Fullscreen_tex = this.Check_no;

        this.bindingKeys = false;
        this.UpdateKeys();
        // Empty means no binding is being captured, so Update does not call BindKey.
        this.changingKey = string.Empty;

        this.uiScales = new string[] { "Very Small", "Small", "Normal", "Large", "Very Large" };
        this.uiScaleSize = new float[] { 0.5f, 0.75f, 1f, 1.25f, 1.5f };

        // The saved value is a factor, not an index. The loop finds its index by exact float
        // comparison, which works because this class only ever saves values taken from
        // uiScaleSize. Setting i to the length ends the loop at the first match; the default 1.0
        // gives index 2, "Normal".
        float savedScale = PlayerPrefs.GetFloat("uiScale", 1.0f);
        this.currentScale = (int)savedScale;
        for (int i = 0; i < this.uiScaleSize.Length; ++i)
        {
            if (savedScale == this.uiScaleSize[i])
            {
                this.currentScale = i;
                i = uiScaleSize.Length;
            }
        }

        // Convert.ToSingle makes the division floating-point; with two ints, 1920 / 1080 would
        // give 1 instead of about 1.78.
        this.aspect = 2 / (Screen.width / System.Convert.ToSingle(Screen.height) - 1 + 2);

        // Time.timeScale is global and persists across scene loads, so this returns time to normal
        // speed on entering the menu.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Reloads every displayed key name from PlayerPrefs, falling back to the defaults when nothing
    /// is saved. Update calls it after BindKey stores a new key, which is how a rebinding appears
    /// on its button.
    /// </summary>
    public virtual void UpdateKeys()
    {
        this.spawnBomb = PlayerPrefs.GetString("spawnBombKey", "space");
        this.skipTrack = PlayerPrefs.GetString("skipTrackKey", "m");
        this.speedUp = PlayerPrefs.GetString("speedUpKey", ".");
        this.slowDown = PlayerPrefs.GetString("slowDownKey", ",");
        this.volumeUp = PlayerPrefs.GetString("volumeUpKey", "]");
        this.volumeDown = PlayerPrefs.GetString("volumeDownKey", "[");
        this.modifier = PlayerPrefs.GetString("modifierKey", "left shift");
        this.upgradeMenu = PlayerPrefs.GetString("upgradesKey", "tab");
        this.bombSelMenu = PlayerPrefs.GetString("bombSelKey", "b");
        this.hintHotkey = PlayerPrefs.GetString("hintHotkeyKey", "q");
        this.magnetToggle = PlayerPrefs.GetString("magnetToggleKey", "t");
        this.toolReset = PlayerPrefs.GetString("toolResetKey", "r");
        this.selectStandardBomb = PlayerPrefs.GetString("selectStandardBombKey", "f1");
        this.selectDynamite = PlayerPrefs.GetString("selectDynamiteKey", "f2");
        this.selectLitterbug = PlayerPrefs.GetString("selectLitterbugKey", "f3");
        this.selectWARP = PlayerPrefs.GetString("selectWARPKey", "f4");
    }

    /// <summary>
    /// Slide-in: each frame, scroll shrinks by 5 percent toward 0, since subtracting 0.05 * scroll
    /// from a negative value raises it. At a height of 1080, it takes about 137 frames to pass -1.
    /// The offset then snaps to 0 and wheel scrolling starts. This runs once, from Start.
    /// </summary>
    public virtual System.Collections.IEnumerator PullUp()
    {
        while (this.scroll < -1)
        {
            this.scroll -= 0.05f * this.scroll;
            yield return null;
        }

        this.scroll = 0;
        this.scrolling = true;
        // MouseScroll loops forever, and this is the only place it is started.
        StartCoroutine(this.MouseScroll());

    }

    /// <summary>
    /// Reads the wheel every frame and moves scroll by twice the scaled delta. Because the axis is
    /// multiplied by -100, a negative axis value gives a positive delta and moves the page up; for
    /// example, an axis of -0.1 gives a delta of 10 and adds 20 pixels.
    /// </summary>
    public virtual System.Collections.IEnumerator MouseScroll()
    {
        while (true)
        {
            this.deltaScroll = Input.GetAxis("Mouse ScrollWheel") * -100;
            // A negative delta moves the page back toward its top, which is at scroll 0.
            if (this.deltaScroll < 0)
            {
                if (this.scroll > 0)
                    this.scroll += 2 * this.deltaScroll;
                else
                    this.scroll = 0;
            }
            else if (this.deltaScroll > 0)
            {
                // This limit matches the scrollbar's maximum of Screen.height * 1.5. At that
                // point, the bottom of the 2.5-height background sheet sits at the bottom of the
                // screen.
                if (this.scroll < Screen.height * 1.5f)
                    this.scroll += 2 * this.deltaScroll;
                else
                    this.scroll = Screen.height * 1.5f;
            }
            // Yielding null resumes on the next frame, so the wheel is sampled once per frame.
            yield return null;
        }
    }

    /// <summary>
    /// Handles Escape, drives key capture, and recomputes aspect every frame so the layout follows
    /// window resizes.
    /// </summary>
    public virtual void Update()
    {
        // While rebinding, Escape only leaves the keybinding page and drops a pending binding.
        // Otherwise it saves the slider values and returns to the main menu, just as the back
        // button does.
        if (Input.GetKeyDown("escape"))
        {
            if (this.bindingKeys)
            {
                this.bindingKeys = false;
                this.changingKey = string.Empty;
            }
            else
            {
                // These are the same saving steps as the back buttons in OnGUI. Volumes go back to
                // fractions, e.g. 75 becomes 0.75.
                Screen.SetResolution(Screen.width, Screen.height, this.fullScreen);
                PlayerPrefs.SetFloat("SFX_Volume", this.SFX_Vol * 0.01f);
                PlayerPrefs.SetFloat("Music_Volume", this.M_Vol * 0.01f);
                PlayerPrefs.SetFloat("scroll_speed", this.ScrollSpeed);
                this.aspect = 2 / (Screen.width / System.Convert.ToSingle(Screen.height) - 1 + 2);
                Application.LoadLevel("demo_main_menu");
            }
        }

        // BindKey returns the saved name or empty. Nothing is reloaded until a key is actually
        // captured, and BindKey clears changingKey itself on success.
        if (this.changingKey != string.Empty)
        {
            if (this.BindKey(this.changingKey) != string.Empty)
                this.UpdateKeys();
        }

        this.aspect = 2 / (Screen.width / System.Convert.ToSingle(Screen.height) - 1 + 2);
    }

    /// <summary>
    /// Window function for one entry in the resolution list. Unity passes in the window id, which
    /// OnGUI sets to the entry's index in Screen.resolutions. The transparent button fills the
    /// window; a click applies that resolution with the current fullscreen choice, updates the
    /// label and aspect, and closes the list.
    /// </summary>
    public virtual void resWindow(int r)
    {
        if (GUI.Button(new Rect(0, 0, Screen.height / this.aspect * 0.3f, Screen.height * 0.15f), string.Empty, this.FancyFont))
        {
            this.resolution = string.Empty + Screen.resolutions[r].width + "x" + Screen.resolutions[r].height;
            Screen.SetResolution(Screen.resolutions[r].width, Screen.resolutions[r].height, this.fullScreen);
            this.aspect = 2 / (Screen.width / System.Convert.ToSingle(Screen.height) - 1 + 2);
            this.showResList = false;
        }
    }

    /// <summary>
    /// Window function for the full-screen backdrop drawn behind the resolution list. It pushes
    /// itself behind the entry windows, so a click that misses every entry lands on its full-screen
    /// button and closes the list.
    /// </summary>
    public virtual void unlockRes(int windowID)
    {
        GUI.BringWindowToBack(windowID);

        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, this.FancyFont))
        {
            this.showResList = false;
        }
    }

    /// <summary>
    /// Draws the current page on each GUI event. Every y position is a fraction of Screen.height
    /// minus scroll, and every width is a fraction of the (width + height) / 2 unit derived from
    /// aspect, so the layout scales with the window. Toggles and the UI scale are written to
    /// PlayerPrefs here directly.
    /// </summary>
    public virtual void OnGUI()
    {
        // Font sizes use the same unit: at 1920x1080, FancyFont gets 1500 * 0.03 = 45 pixels.
        this.Apply.fontSize = (int)(Screen.height / this.aspect * 0.05f);
        this.FancyFont.fontSize = (int)(Screen.height / this.aspect * 0.03f);
        this.FancyFont2.fontSize = (int)(Screen.height / this.aspect * 0.05f);
        this.FancyFont3.fontSize = (int)(Screen.height / this.aspect * 0.03f);
        this.FancyFont4.fontSize = (int)(Screen.height / this.aspect * 0.05f);
        this.FancyFont5.fontSize = (int)(Screen.height / this.aspect * 0.025f);
        this.resOption.fontSize = (int)(Screen.height / this.aspect * 0.025f);

        // Background sheet, 2.5 screen heights tall, that moves with scroll; at the maximum scroll
        // of 1.5 heights, its bottom edge meets the bottom of the screen.
        GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.48f, 0 - this.scroll, Screen.height / this.aspect * 0.96f, Screen.height * 2.5f), string.Empty, this.Clipboard);

        if (!this.bindingKeys)
        {

            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.45f, Screen.height * 0.22f - this.scroll, Screen.height / this.aspect * 0.88f, Screen.height * 0.15f), string.Empty, this.Title);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.15f, Screen.height * 0.27f - this.scroll, Screen.height / this.aspect * 0.25f, Screen.height * 0.06f), "Keybindings", this.FancyFont4))
                this.bindingKeys = true;


            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 1.25f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Enable Bomb Trails", this.FancyFont);
            // GUI.Toggle returns the new state. The texture and the saved value are then updated
            // from it on every GUI call, not only when the state changes.
            this.trailsEnabled = GUI.Toggle(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.27f, Screen.height * 1.25f - this.scroll, Screen.height / this.aspect * 0.03f, Screen.height * 0.05f),
                                            this.trailsEnabled, this.Trail_tex, this.CheckBox);
            if (this.trailsEnabled)
            {
                this.Trail_tex = this.Check_yes;
                PlayerPrefs.SetInt("trails", 1);
            }
            else
            {
                this.Trail_tex = this.Check_no;
                PlayerPrefs.SetInt("trails", 0);
            }



            // The dev mode row appears only once dev mode is enabled, and its checkbox can only
            // turn it off. While dev mode is off, pressing K restarts AddDev, which listens for
            // the unlock sequence; stopping it first keeps only one copy running.
            if (this.devEnabled)
            {
                GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 1.35f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Enable DevMode", this.FancyFont);
                if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.27f, Screen.height * 1.35f - this.scroll, Screen.height / this.aspect * 0.03f, Screen.height * 0.05f),
                               this.Dev_tex, this.CheckBox))
                {
                    PlayerPrefs.SetInt("devMode", 0);
                    this.devEnabled = false;
                    this.Dev_tex = this.Check_no;
                }
            }
            else if (Input.GetKeyDown(KeyCode.K))
            {
                // AddDev runs up to its first yield immediately, in this same frame, while K still
                // reads as pressed, so the K press counts as the first key of the sequence.
                StopCoroutine("AddDev");
                StartCoroutine("AddDev");
            }


            // Rows are placed by fixed y fractions, not by drawing order: edge scrolling at 1.05,
            // tutorial at 1.15, trails at 1.25, dev mode at 1.35.
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 1.15f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Enable Tutorial", this.FancyFont);
            this.tutorialEnabled = GUI.Toggle(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.27f, Screen.height * 1.15f - this.scroll, Screen.height / this.aspect * 0.03f, Screen.height * 0.05f),
                                              this.tutorialEnabled, this.Tutorial_tex, this.CheckBox);
            if (this.tutorialEnabled)
            {
                this.Tutorial_tex = this.Check_yes;
                PlayerPrefs.SetInt("tutorial", 1);
            }
            else
            {
                this.Tutorial_tex = this.Check_no;
                PlayerPrefs.SetInt("tutorial", 0);
            }

            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 1.05f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Edge Scrolling", this.FancyFont);
            this.edgeScroll = GUI.Toggle(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.27f, Screen.height * 1.05f - this.scroll, Screen.height / this.aspect * 0.03f, Screen.height * 0.05f),
                                         this.edgeScroll, this.EdgeScroll_tex, this.CheckBox);
            if (this.edgeScroll)
            {
                this.EdgeScroll_tex = this.Check_yes;
                PlayerPrefs.SetInt("edgeScroll", 1);
            }
            else
            {
                this.EdgeScroll_tex = this.Check_no;
                PlayerPrefs.SetInt("edgeScroll", 0);
            }

            // The label comes from uiScales[currentScale]. The + and - buttons step the index
            // within 0 to 4 and save the matching factor, not the index; stepping up from Normal
            // saves 1.25.
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.95f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "UI Scale", this.FancyFont);
            GUI.Box(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.05f, Screen.height * 0.95f - this.scroll, Screen.height / this.aspect * 0.2f, Screen.height * 0.05f), this.uiScales[this.currentScale], this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.25f, Screen.height * 0.95f - this.scroll, Screen.height / this.aspect * 0.05f, Screen.height * 0.05f), "+", this.FancyFont3))
            {
                if (this.currentScale + 1 < this.uiScaleSize.Length)
                {
                    this.currentScale++;
                    PlayerPrefs.SetFloat("uiScale", this.uiScaleSize[this.currentScale]);
                }
            }
            if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.95f - this.scroll, Screen.height / this.aspect * 0.05f, Screen.height * 0.05f), "-", this.FancyFont3))
            {
                if (this.currentScale > 0)
                {
                    this.currentScale--;
                    PlayerPrefs.SetFloat("uiScale", this.uiScaleSize[this.currentScale]);
                }
            }

            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.85f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Camera Pan Speed", this.FancyFont);
            // Pan speed slider from 0 to 2, shown beside it with two decimals. It is saved only
            // when the screen is left.
            this.ScrollSpeed = GUI.HorizontalSlider(new Rect(Screen.width * 0.5f, Screen.height * 0.85f - this.scroll, Screen.height / this.aspect * 0.25f, Screen.height * 0.05f),
                                                    this.ScrollSpeed, 0, 2, this.Slider, this.Slide_tick);
            GUI.Box(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.27f, Screen.height * 0.85f - this.scroll, Screen.height / this.aspect * 0.03f, Screen.height * 0.05f), string.Empty + this.ScrollSpeed.ToString("F2"), this.FancyFont);

            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.75f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Effects Volume", this.FancyFont);
            // The slider returns a float; the cast truncates it to a whole percentage, which is
            // saved as a fraction when the screen is left.
            this.SFX_Vol = (int)GUI.HorizontalSlider(new Rect(Screen.width * 0.5f, Screen.height * 0.765f - this.scroll, Screen.height / this.aspect * 0.25f, Screen.height * 0.05f),
                                                     this.SFX_Vol, 0, 100, this.Slider, this.Slide_tick);
            GUI.Box(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.27f, Screen.height * 0.75f - this.scroll, Screen.height / this.aspect * 0.03f, Screen.height * 0.05f), string.Empty + this.SFX_Vol, this.FancyFont);

            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.65f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Music Volume", this.FancyFont);
            this.M_Vol = (int)GUI.HorizontalSlider(new Rect(Screen.width * 0.5f, Screen.height * 0.65f - this.scroll, Screen.height / this.aspect * 0.25f, Screen.height * 0.05f),
                                                   this.M_Vol, 0, 100, this.Slider, this.Slide_tick);
            GUI.Box(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.27f, Screen.height * 0.65f - this.scroll, Screen.height / this.aspect * 0.03f, Screen.height * 0.05f), string.Empty + this.M_Vol, this.FancyFont);

            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.55f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Fullscreen", this.FancyFont);
            this.fullScreen = GUI.Toggle(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.27f, Screen.height * 0.55f - this.scroll, Screen.height / this.aspect * 0.03f, Screen.height * 0.05f),
                                         this.fullScreen, this.Fullscreen_tex, this.CheckBox);
            // Screen.SetResolution is called only when the toggle disagrees with the state
            // recorded in the texture, that is, once per change rather than on every GUI call. The
            // texture then records the new state.
            if (this.fullScreen)
            {
                if (this.Fullscreen_tex != this.Check_yes)
                {
                    Screen.SetResolution(Screen.width, Screen.height, this.fullScreen);
                    this.Fullscreen_tex = this.Check_yes;
                }
            }
            else if (this.Fullscreen_tex != this.Check_no)
            {
                Screen.SetResolution(Screen.width, Screen.height, this.fullScreen);
                this.Fullscreen_tex = this.Check_no;
            }

            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.35f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Quality", this.FancyFont);

            // QualitySettings.names is indexed by the current quality level; the + and - buttons
            // step Unity's quality level up or down.
            GUI.Box(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.05f, Screen.height * 0.35f - this.scroll, Screen.height / this.aspect * 0.2f, Screen.height * 0.05f), QualitySettings.names[QualitySettings.GetQualityLevel()], this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.25f, Screen.height * 0.35f - this.scroll, Screen.height / this.aspect * 0.05f, Screen.height * 0.05f), "+", this.FancyFont3))
                QualitySettings.IncreaseLevel();

            if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.35f - this.scroll, Screen.height / this.aspect * 0.05f, Screen.height * 0.05f), "-", this.FancyFont3))
                QualitySettings.DecreaseLevel();

            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.45f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Resolution", this.FancyFont);
            // The button toggles the list, so clicking it again also closes the list.
            if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.45f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), this.resolution, this.FancyFont3))
                this.showResList = !this.showResList;
            if (this.showResList)
            {

                // Window ids are kept apart: list entries use 0 to length - 1, this backdrop uses
                // length + 1, and the confirm dialog uses length + 2.
                GUI.Window(Screen.resolutions.Length + 1, new Rect(0, 0, Screen.width, Screen.height), unlockRes, string.Empty, this.FancyFont);
                for (this.r = 0; this.r < Screen.resolutions.Length; this.r++)
                {
                    // Entries stack downward from just below the button in reverse order, so the
                    // last resolution comes first. With three resolutions, before subtracting
                    // scroll, r = 2 sits at 0.50 of the screen height, r = 1 at 0.55, and r = 0 at
                    // 0.60.
                    GUI.Window(this.r, new Rect(Screen.width * 0.5f, Screen.height * 0.45f - this.scroll + Screen.height * 0.05f + Screen.height * 0.05f * (Screen.resolutions.Length - 1 - this.r), Screen.height / this.aspect * 0.3f, Screen.height * 0.05f),
                               resWindow, string.Empty + Screen.resolutions[this.r].width + "x" + Screen.resolutions[this.r].height, this.resOption);
                }
            }

            if (this.scrolling)
            {
                // The scrollbar shares scroll with the wheel: size 1, range 0 to Screen.height *
                // 1.5. Dragging it and turning the wheel move the same offset.
                this.scroll = GUI.VerticalScrollbar(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.45f, Screen.height * 0.2f, Screen.height / this.aspect * 0.05f, Screen.height * 0.8f),
                                                    this.scroll, 1, 0, Screen.height * 1.5f);
            }


            // Shades the top edge once the page has moved more than 5 pixels. The 180-degree
            // rotation about the screen centre draws the same box flipped at the bottom edge,
            // shown until scroll reaches 0.98 of the screen height. The second rotation returns
            // GUI.matrix to normal before the buttons are drawn.
            if (this.scroll > 5)
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height * 0.1f), string.Empty, this.Gradient);
            GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
            if (this.scroll < Screen.height * 0.98f)
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height * 0.1f), string.Empty, this.Gradient);
            GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));


            // Back button in the top-left corner. It applies the fullscreen choice, saves the
            // volume and pan speed fields, and loads the main menu scene.
            if (GUI.Button(new Rect(0, 0, Screen.height / this.aspect * 0.2f, Screen.height * 0.08f), string.Empty, this.menu_back))
            {
                Screen.SetResolution(Screen.width, Screen.height, this.fullScreen);
                PlayerPrefs.SetFloat("SFX_Volume", this.SFX_Vol * 0.01f);
                PlayerPrefs.SetFloat("Music_Volume", this.M_Vol * 0.01f);
                PlayerPrefs.SetFloat("scroll_speed", this.ScrollSpeed);
                this.aspect = 2 / (Screen.width / System.Convert.ToSingle(Screen.height) - 1 + 2);

                Application.LoadLevel("demo_main_menu");
            }

            // Reset button in the top-right corner. It only opens the confirmation window, which
            // does the clearing.
            if (GUI.Button(new Rect(Screen.width - Screen.height / this.aspect * 0.2f, 0, Screen.height / this.aspect * 0.2f, Screen.height * 0.09f), string.Empty, this.ResetData))
            {
                this.showConfirm = true;
            }
        }
        else
        {
            // Keybinding page. Its rows reach 2.12 screen heights, within the same scroll range as
            // the options page.
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.4f, Screen.height * 0.27f - this.scroll, Screen.height / this.aspect * 0.25f, Screen.height * 0.06f), "Keybindings", this.FancyFont2);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.16f, Screen.height * 0.27f - this.scroll, Screen.height / this.aspect * 0.26f, Screen.height * 0.06f), "Back to Options", this.FancyFont3))
            {
                this.bindingKeys = false;
                this.changingKey = string.Empty;
            }

            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.4f, Screen.height * 0.35f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Game Mechanics", this.FancyFont);
            // spawn bomb
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.42f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Spawn Bomb", this.FancyFont);
            // Clicking a key button stores the binding's PlayerPrefs prefix in changingKey, and
            // Update then captures the next key. Button width grows with the name: one character
            // gives 0.08 of the screen height, and "left shift" (10 characters) gives 9 * 0.02 +
            // 0.08 = 0.26.
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 0.42f - this.scroll, (this.spawnBomb.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.spawnBomb, this.FancyFont5))
                this.changingKey = "spawnBomb";
            // increase speed
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.52f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Increase Game Speed", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 0.52f - this.scroll, (this.speedUp.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.speedUp, this.FancyFont5))
                this.changingKey = "speedUp";
            // decrease speed
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.62f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Decrease Game Speed", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 0.62f - this.scroll, (this.slowDown.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.slowDown, this.FancyFont5))
                this.changingKey = "slowDown";
            // upgrades menu
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.72f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Upgrade Menu", this.FancyFont);
            // The id is "upgrades", the prefix of "upgradesKey" in UpdateKeys, not the field name.
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 0.72f - this.scroll, (this.upgradeMenu.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.upgradeMenu, this.FancyFont5))
                this.changingKey = "upgrades";
            // bomb select menu
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.82f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Bomb Select Menu", this.FancyFont);
            // Likewise, "bombSel" matches the "bombSelKey" preference read by UpdateKeys.
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 0.82f - this.scroll, (this.bombSelMenu.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.bombSelMenu, this.FancyFont5))
                this.changingKey = "bombSel";
            // toggle hints
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 0.92f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Toggle Hints", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 0.92f - this.scroll, (this.hintHotkey.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.hintHotkey, this.FancyFont5))
                this.changingKey = "hintHotkey";
            // toggle magnets
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 1.02f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Toggle Magnets", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 1.02f - this.scroll, (this.magnetToggle.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.magnetToggle, this.FancyFont5))
                this.changingKey = "magnetToggle";
            // reset tools
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 1.12f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Reset Tools", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 1.12f - this.scroll, (this.toolReset.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.toolReset, this.FancyFont5))
                this.changingKey = "toolReset";
            // modifier
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 1.22f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Modifier", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 1.22f - this.scroll, (this.modifier.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.modifier, this.FancyFont5))
                this.changingKey = "modifier";

            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.4f, Screen.height * 1.35f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Music Controls", this.FancyFont);
            // volume down
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 1.42f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Decrease Volume", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 1.42f - this.scroll, (this.volumeDown.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.volumeDown, this.FancyFont5))
                this.changingKey = "volumeDown";
            // volume up
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 1.52f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Increase Volume", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 1.52f - this.scroll, (this.volumeUp.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.volumeUp, this.FancyFont5))
                this.changingKey = "volumeUp";
            // skip track
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 1.62f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Skip Current Track", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 1.62f - this.scroll, (this.skipTrack.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.skipTrack, this.FancyFont5))
                this.changingKey = "skipTrack";

            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.4f, Screen.height * 1.75f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Bomb Quick Selects", this.FancyFont);
            // standard bomb select
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 1.82f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Standard Ordnance", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 1.82f - this.scroll, (this.selectStandardBomb.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.selectStandardBomb, this.FancyFont5))
                this.changingKey = "selectStandardBomb";
            // dynamite select
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 1.92f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Dynamite", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 1.92f - this.scroll, (this.selectDynamite.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.selectDynamite, this.FancyFont5))
                this.changingKey = "selectDynamite";
            // litterbug select
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 2.02f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "Litterbug", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 2.02f - this.scroll, (this.selectLitterbug.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.selectLitterbug, this.FancyFont5))
                this.changingKey = "selectLitterbug";
            // WARP drum select
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / this.aspect * 0.35f, Screen.height * 2.12f - this.scroll, Screen.height / this.aspect * 0.3f, Screen.height * 0.05f), "WARP Drum", this.FancyFont);
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.22f, Screen.height * 2.12f - this.scroll, (this.selectWARP.Length - 1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), this.selectWARP, this.FancyFont5))
                this.changingKey = "selectWARP";

            // Covers the page with a full-screen prompt while a key is awaited; Update does the
            // actual capture.
            if (this.changingKey != string.Empty)
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Press a key to bind", this.Apply);

            // The scrollbar, edge shades, back button and reset button repeat those of the options
            // page, so both pages scroll and exit alike.
            if (this.scrolling)
            {

                this.scroll = GUI.VerticalScrollbar(new Rect(Screen.width * 0.5f + Screen.height / this.aspect * 0.45f, Screen.height * 0.2f, Screen.height / this.aspect * 0.05f, Screen.height * 0.8f),
                                                    this.scroll, 1, 0, Screen.height * 1.5f);
            }

            if (this.scroll > 5)
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height * 0.1f), string.Empty, this.Gradient);
            GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
            if (this.scroll < Screen.height * 0.98f)
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height * 0.1f), string.Empty, this.Gradient);
            GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));


            if (GUI.Button(new Rect(0, 0, Screen.height / this.aspect * 0.2f, Screen.height * 0.08f), string.Empty, this.menu_back))
            {
                Screen.SetResolution(Screen.width, Screen.height, this.fullScreen);
                PlayerPrefs.SetFloat("SFX_Volume", this.SFX_Vol * 0.01f);
                PlayerPrefs.SetFloat("Music_Volume", this.M_Vol * 0.01f);
                PlayerPrefs.SetFloat("scroll_speed", this.ScrollSpeed);
                this.aspect = 2 / (Screen.width / System.Convert.ToSingle(Screen.height) - 1 + 2);

                Application.LoadLevel("demo_main_menu");
            }

            if (GUI.Button(new Rect(Screen.width - Screen.height / this.aspect * 0.2f, 0, Screen.height / this.aspect * 0.2f, Screen.height * 0.09f), string.Empty, this.ResetData))
            {
                this.showConfirm = true;
            }
        }

        // Drawn after both pages, so the modal window sits over them and takes all input until
        // DrawConfirm closes it.
        if (this.showConfirm)
            GUI.ModalWindow(Screen.resolutions.Length + 2, new Rect(0, 0, Screen.width, Screen.height), DrawConfirm, string.Empty, this.FancyFont);
    }

    /// <summary>
    /// Tries to capture one key for the binding id in key. On success, it saves the key's name
    /// under key + "Key", clears changingKey and returns the name. It returns empty when no usable
    /// key was pressed this frame, leaving changingKey set so Update tries again next frame. Typed
    /// characters in Input.inputString are checked first, and only the first one is used; keys that
    /// type nothing fall through to the KeyCode checks.
    /// </summary>
    public virtual string BindKey(string key)
    {
        foreach (char c in Input.inputString)
        {
            // Backspace, Enter/Return and space arrive as control or blank characters, so they are
            // mapped to the names "backspace", "return" and "space".
            if (c == "\b"[0])
            {
                PlayerPrefs.SetString(key + "Key", "backspace");
                this.changingKey = string.Empty;
                return "backspace";
            }
            else if (c == "\n"[0] || c == "\r"[0])
            {
                PlayerPrefs.SetString(key + "Key", "return");
                this.changingKey = string.Empty;
                return "return";
            }
            else if (string.Empty + c == " ")
            {
                PlayerPrefs.SetString(key + "Key", "space");
                this.changingKey = string.Empty;
                return "space";
            }
            else
            {
                // Shift and caps lock change the typed character but not the key, so the name is
                // the unshifted character of a US keyboard, as Unity's key names are.
                int shifted = "~!@#$%^&*()_+{}|:\"<>?".IndexOf(c);
                // For example, "!" is at index 1 of the shifted string, so the saved name is "1";
                // "A" is not in that string and becomes "a".
                string name = string.Empty + (shifted >= 0 ? "`1234567890-=[]\\;',./"[shifted] : char.ToLowerInvariant(c));
                PlayerPrefs.SetString(key + "Key", name);
                this.changingKey = string.Empty;
                return name;
            }
        }

        // Function keys, modifiers and Tab type no character, so they are caught by key state.
        // Input.anyKey reports held keys, but each branch also requires GetKeyDown, so a key is
        // captured only in the frame it goes down.
        if (Input.anyKey)
        {
            if (Input.GetKeyDown(KeyCode.F1))
            {
                PlayerPrefs.SetString(key + "Key", "f1");
                this.changingKey = string.Empty;
                return "f1";
            }
            else if (Input.GetKeyDown(KeyCode.F2))
            {
                PlayerPrefs.SetString(key + "Key", "f2");
                this.changingKey = string.Empty;
                return "f2";
            }
            else if (Input.GetKeyDown(KeyCode.F3))
            {
                PlayerPrefs.SetString(key + "Key", "f3");
                this.changingKey = string.Empty;
                return "f3";
            }
            else if (Input.GetKeyDown(KeyCode.F4))
            {
                PlayerPrefs.SetString(key + "Key", "f4");
                this.changingKey = string.Empty;
                return "f4";
            }
            else if (Input.GetKeyDown(KeyCode.F5))
            {
                PlayerPrefs.SetString(key + "Key", "f5");
                this.changingKey = string.Empty;
                return "f5";
            }
            else if (Input.GetKeyDown(KeyCode.F6))
            {
                PlayerPrefs.SetString(key + "Key", "f6");
                this.changingKey = string.Empty;
                return "f6";
            }
            else if (Input.GetKeyDown(KeyCode.F7))
            {
                PlayerPrefs.SetString(key + "Key", "f7");
                this.changingKey = string.Empty;
                return "f7";
            }
            else if (Input.GetKeyDown(KeyCode.F8))
            {
                PlayerPrefs.SetString(key + "Key", "f8");
                this.changingKey = string.Empty;
                return "f8";
            }
            else if (Input.GetKeyDown(KeyCode.F9))
            {
                PlayerPrefs.SetString(key + "Key", "f9");
                this.changingKey = string.Empty;
                return "f9";
            }
            else if (Input.GetKeyDown(KeyCode.F10))
            {
                PlayerPrefs.SetString(key + "Key", "f10");
                this.changingKey = string.Empty;
                return "f10";
            }
            else if (Input.GetKeyDown(KeyCode.F11))
            {
                PlayerPrefs.SetString(key + "Key", "f11");
                this.changingKey = string.Empty;
                return "f11";
            }
            else if (Input.GetKeyDown(KeyCode.F12))
            {
                PlayerPrefs.SetString(key + "Key", "f12");
                this.changingKey = string.Empty;
                return "f12";
            }
            else if (Input.GetKeyDown(KeyCode.LeftShift))
            {
                // Modifier names are stored in Unity's key-name form, e.g. "left shift", the same
                // form as the default in UpdateKeys.
                PlayerPrefs.SetString(key + "Key", "left shift");
                this.changingKey = string.Empty;
                return "left shift";
            }
            else if (Input.GetKeyDown(KeyCode.RightShift))
            {
                PlayerPrefs.SetString(key + "Key", "right shift");
                this.changingKey = string.Empty;
                return "right shift";
            }
            else if (Input.GetKeyDown(KeyCode.LeftAlt))
            {
                PlayerPrefs.SetString(key + "Key", "left alt");
                this.changingKey = string.Empty;
                return "left alt";
            }
            else if (Input.GetKeyDown(KeyCode.RightAlt))
            {
                PlayerPrefs.SetString(key + "Key", "right alt");
                this.changingKey = string.Empty;
                return "right alt";
            }
            else if (Input.GetKeyDown(KeyCode.LeftControl))
            {
                PlayerPrefs.SetString(key + "Key", "left ctrl");
                this.changingKey = string.Empty;
                return "left ctrl";
            }
            else if (Input.GetKeyDown(KeyCode.RightControl))
            {
                PlayerPrefs.SetString(key + "Key", "right ctrl");
                this.changingKey = string.Empty;
                return "right ctrl";
            }
            else if (Input.GetKeyDown(KeyCode.Tab))
            {
                PlayerPrefs.SetString(key + "Key", "tab");
                this.changingKey = string.Empty;
                return "tab";
            }
        }

        // No recognised key this frame; changingKey stays set, so capture continues next frame.
        return string.Empty;
    }

    /// <summary>
    /// Listens for a fixed key sequence, checking once per frame. Each key press that matches the
    /// next entry advances i; any other key press ends the coroutine by pushing i to the length.
    /// Matching the last entry turns dev mode on, saves it and ticks its checkbox, after which
    /// OnGUI shows the dev mode row.
    /// </summary>
    public virtual System.Collections.IEnumerator AddDev()
    {
        string[] pwString = { "k", "i", "n", "e", "t", "i", "x" };
        for (int i = 0; i < pwString.Length;)
        {
            // Frames with no key press leave the position unchanged, so there is no time limit
            // between keys.
            if (Input.anyKeyDown)
            {
                if (Input.GetKeyDown(pwString[i]))
                {
                    i++;
                    if (i == pwString.Length)
                    {
                        this.devEnabled = true;
                        PlayerPrefs.SetInt("devMode", 1);
                        this.Dev_tex = this.Check_yes;
                    }
                }
                else
                {
                    i = pwString.Length;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Window function for the reset confirmation. Its sizes scale with both Screen.height and the
    /// chosen UI scale factor. At a height of 1080 and Normal scale, boxPadding is 21.6, giving a
    /// 32-pixel font and paddings of 21 top, 27 left and 10 right.
    /// </summary>
    public virtual void DrawConfirm(int windowID)
    {
        GUI.BringWindowToFront(windowID);
        float scaleFactor = this.uiScaleSize[this.currentScale];

        float boxPadding = Screen.height * 0.02f * scaleFactor;

        this.ConfirmText.fontSize = (int)(boxPadding * 1.5f);
        this.ConfirmText.padding.top = (int)boxPadding;
        this.ConfirmText.padding.left = (int)(boxPadding * 1.25f);
        this.ConfirmText.padding.right = (int)(boxPadding / 2);

        GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.4f * scaleFactor, Screen.height * 0.5f - Screen.height * 0.2f * scaleFactor, Screen.height * 0.8f * scaleFactor, Screen.height * 0.4f * scaleFactor), string.Empty, this.ConfirmDialog);
        GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.35f * scaleFactor, Screen.height * 0.5f - Screen.height * 0.11f * scaleFactor, Screen.height * 0.7f * scaleFactor, Screen.height * 0.2f * scaleFactor),
                "Warning, this will clear all saved data and progress, you will not be able to revert this decision. Are you sure you want to continue?", this.ConfirmText);
        // The No button closes the window and changes nothing.
        if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.35f * scaleFactor, Screen.height * 0.5f + Screen.height * 0.11f * scaleFactor, Screen.height * 0.3f * scaleFactor, Screen.height * 0.07f * scaleFactor), string.Empty, this.ConfirmNo))
            this.showConfirm = false;
        if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.05f * scaleFactor, Screen.height * 0.5f + Screen.height * 0.11f * scaleFactor, Screen.height * 0.3f * scaleFactor, Screen.height * 0.07f * scaleFactor), string.Empty, this.ConfirmYes))
        {
            // Removes every PlayerPrefs key, including the bindings and options. The fields that
            // this screen writes back are reset to their defaults, so the cleared options stay so.
            PlayerPrefs.DeleteAll();
            this.trailsEnabled = this.tutorialEnabled = this.edgeScroll = true;
            this.M_Vol = this.SFX_Vol = 100;
            this.ScrollSpeed = 1;
            this.showConfirm = false;
        }
    }
}
