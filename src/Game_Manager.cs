/*
 * Holds the GUI styles, textures, sounds and settings state for the in-level interface, and in
 * Start wires the level's runtime objects together before play. Start finds the scoreboard, game
 * properties and upgrade list on the object tagged Manager, the camera controller and level
 * properties on the main camera, the dispenser by name, the jukebox by tag, and the tool and input
 * managers on this same object. It then copies the level state into gameState, restores volume, UI
 * scale, XP and dev-mode values from PlayerPrefs, sizes fonts and slide offsets from the screen
 * height, and starts the CheckBombSpeed coroutine.
 */
using UnityEngine;
using System;

/// <summary>
/// Game manager.
/// </summary>
[Serializable]
public partial class Game_Manager : MonoBehaviour
{
	// -------------------------------
	// New UI styles
	// -------------------------------
	// HUD styles
	public GUIStyle demo_upgrades_cover;
	
	/// <summary>
	/// Start overwrites these references with scene lookups, so a value set in the inspector
	/// survives only if its lookup throws first.
	/// </summary>
	public Level_Properties   level_properties;
	public Game_Properties    game_properties;
	public   Scoreboard       scoreBoard;
	public   Camera_Controller camera_controller;
	/// <summary>
	/// Taken from this same GameObject in Start, and enabled there only after every other lookup
	/// has succeeded.
	/// </summary>
	public   rotation_selection   tool_manager;
	public   Dispenser        dispenser;
	public Input_Manager	input_manager;
	public Jukebox			jukebox;
	public UpgradeList upgradeList;
	public int                gameState;    //  0 - Not Set Up   1 - Start   2 - Pause   3 - Game Over
	/// <summary>
	/// Start replaces this with a fresh 12-slot array whose entries are all null, discarding any
	/// inspector contents.
	/// </summary>
	public GameObject[]       bombs;
	private GameObject redBomb;
	
	private bool              showOptions;
	public GUIStyle HUDBackPlate;
	public GUIStyle HUDTopPlate;
	public GUIStyle HUDBombPreviewGlassBack;
	public GUIStyle HUDBombPreviewGlass;
	public GUIStyle[] HUDBombPreview;
	public int current_preview;
	public GUIStyle HUDSwitchLeft;
	public GUIStyle HUDSwitchRight;
	public GUIStyle HUDBombChainBack;
	
	public GUIStyle HUDTitle;
	public GUIStyle HUDScore;
	public GUIStyle HUDScore2;
	public GUIStyle HUDxp;
	public GUIStyle HUDxp2;
	public GUIStyle HUDxp3;

	public GUIStyle HUDRamp;
	public GUIStyle HUDLRamp;
	public GUIStyle HUDMagnet;
	public GUIStyle HUDBridge;
	public GUIStyle HUDBlockade;
	public GUIStyle HUDStockItem;

	public GUIStyle HUDLightsToggle;
	public GUIStyle HUDLightsDown;
	public GUIStyle HUDMagnetToggle;
	public GUIStyle HUDMagnetDown;
	public GUIStyle HUDClearAll;

	public GUIStyle HUDDispenserButton;
	public GUIStyle HUDFuseUp;
	public GUIStyle HUDFuseDown;
	public GUIStyle HUDFuseTime;
	
	//Pause menu styles
	public GUIStyle GUIPause_plate;
	public GUIStyle GUIPause_resume;
	public GUIStyle GUIPause_restart;
	public GUIStyle GUIPause_options;
	public GUIStyle GUIPause_quit;
	
	//Victory window styles
	public GUIStyle GUIVictory_top_plate;
	public GUIStyle GUIVictory_bottom_plate;

	public GUIStyle GUIVictory_next;
	public GUIStyle GUIVictory_restart;
	public GUIStyle GUIVictory_back;
	public GUIStyle GUIVictory_select;
	public GUIStyle GUIVictory_quit;

	public GUIStyle GUIVictory_levelname;
	public GUIStyle GUIVictory_score;
	
	//Fail window styles
	public GUIStyle GUIFail_plate;
	public GUIStyle GUIFail_restart;
	public GUIStyle GUIFail_quit;
	public GUIStyle GUIFail_select;
	public GUIStyle GUIFail_title;
	public GUIStyle GUIFail_text;
	
	//Upgrade window styles
	public GUIStyle GUIUpgrade_plate;

	public GUIStyle GUIUpgrade_bombs;
	public GUIStyle GUIUpgrade_bombs_down;
	public GUIStyle GUIUpgrade_tools;
	public GUIStyle GUIUpgrade_tools_down;

	public GUIStyle GUIUpgrade_upgrade;
	public GUIStyle GUIUpgrade_seperator;
	public GUIStyle GUIUpgrade_slot;
	public GUIStyle GUIUpgrade_item;
	public GUIStyle GUIUpgrade_description;
	public GUIStyle GUIUpgrade_seperator_short;
	public GUIStyle GUIUpgrade_bubble;
	public GUIStyle GUIUpgrade_label;
	public GUIStyle GUIUpgrade_bump;
	public GUIStyle GUIUpgrade_bump_back;

	public GUIStyle HUDBombSelectButton;
	public GUIStyle GUIBombSelect_plate;
	public GUIStyle GUIBombSelect_standard;
	public GUIStyle GUIBombSelect_dynamite;
	public GUIStyle GUIBombSelect_litterbug;
	public GUIStyle GUIBombSelect_warp;
	public GUIStyle GUIBombSelect_minimize;
	public GUIStyle GUIBombSelect_text;



	public GUIStyle HUDUpgradesButton;

	public GUIStyle GUI_Paused;
	private bool upgrade_tools;
	public GUIStyle GUIPopup;
	public GUIStyle GUIRank_plate;
	
	private string popupMessage;
	private float popupTimer;
	private float fade;
	private float gameSpeed = 1;
	
	private string bound = "q";
	
	private int victory_drop_down = 0;
	public int fail_drop_down;
	
	// Audio stuff
	public AudioClip victory_sound;
	public AudioClip gui_click;
	public AudioClip confirm_purchase_sound;
	public AudioClip delete_sound;
	
	//Reuse variables
	private bool rankUp;
	private bool hints_active;
	private bool magnets_active;
	private bool show_bombs;
	// -------------------------------
	// END NEW UI
	// -------------------------------

	// -------------------------------
	// OLD MENU
	// -------------------------------


		
		// Videoo
		public string [] Quality_Strings;
		
		//Old UI Graphics
		public GUIStyle Clipboard;
		public GUIStyle Gradient;
		public GUIStyle Back;
		public GUIStyle Slider;
		public GUIStyle Slide_tick;
		public GUIStyle CheckBox;
		public GUIStyle Scrollbar;
		public GUIStyle Title;
		public GUIStyle Apply;
		public GUIStyle menu_back;
		public GUIStyle Ok;
		public GUIStyle box;
		
		//Font styles
		public GUIStyle FancyFont;
		public GUIStyle FancyFont2;
		public GUIStyle FancyFont3;
		public GUIStyle FancyFont4;
		public GUIStyle FancyFont5;
	
		//Resolution styles
		public GUIStyle resOption;
		public GUIStyle ApplyChanges;
		public GUIStyle ResetData;
	
		//Confirmation Dialog styles
	
		public GUIStyle ConfirmDialog;
		public GUIStyle ConfirmYes;
		public GUIStyle ConfirmNo;
		public GUIStyle ConfirmText;
	
		//Old UI Textures
		public Texture2D resolution_tex;
		public Texture2D fullscreen_tex;
		public Texture2D quality_tex;
		public Texture2D music_vol_tex;
		public Texture2D sfx_vol_tex;
		public Texture2D menu_back_tex;
		public Texture2D circle_grad;
		public Texture2D Check_no;
		public Texture2D Check_yes;
		private Texture2D Fullscreen_tex;
		private Texture2D EdgeScroll_tex;
		private Texture2D Tutorial_tex;
		private Texture2D Dev_tex;
		private Texture2D Trail_tex;
	//OLD SETTINGS
		private string resolution;
		private bool showResList;
		private int r;
		private bool fullScreen;
		private bool edgeScroll;
		private bool tutorialEnabled;
		private bool devEnabled;
		private bool trailsEnabled;
		private bool scrolling;
		private float deltaScroll;
		private float scroll;
		private int M_Vol;
		private int SFX_Vol;
		private float ScrollSpeed;
		private bool bindingKeys;
		private bool showConfirmDialog;
	
	//Keybinding Strings
		private string spawnBomb;
		private string skipTrack;
		private string speedUp;
		private string slowDown;
		private string volumeUp;
		private string volumeDown;
		private string modifier;
		private string alt_mod;
		private string upgradeMenu;
		private string bombSelMenu;

		private string hintHotkey;
		private string magnetToggle;
		private string toolReset;
		private string selectStandardBomb;
		private string selectDynamite;
		private string selectLitterbug;
		private string selectWARP;
	
		private string changingKey;
		
		//Scale for GUIStyles
		private string[] uiScales;
		private float[] uiScaleSize;
		private int currentScale;
		private float uiScale;

		/// <summary>
		/// Starts at 10 until something else in the class changes it.
		/// </summary>
		private float fuse_time = 10;

		private string scoreString;
		private string moneyString;
		private string previewString;
		
		private float aspect;
		
		private int upgrade_slide;
		private int slot_slide;
		private int replay_offset;
		private float XPslider;
		private int expandedType = -1;
		private int editingSlot = -1;
		private bool toolsLocked;

		public float bombSpeedThreshold = 1;
		private bool dialogActive;
		private string[] dialogInfo;
		private bool purchaseConfirmed;
		public GUIStyle GUIDialog_plate;
		public GUIStyle GUIDialog_description;
		public GUIStyle GUIDialog_price;
		public GUIStyle GUIDialog_confirm;
		public GUIStyle GUIDialog_cancel;
		public AudioClip invalidSound;
		public AudioClip rankUpSound;
		public AudioClip upgradeSound;
		public AudioClip oreLostSound;
		private UpgradeType rank_up_type;
		private UpgradeItem[] rank_up_items;
		private bool cashChangeActive;
		private float cashChangeStep;
		private string cashChangeString = string.Empty;
		private int cashChangeAmount;
		private float tooltipStep;
		public string lastTooltip = string.Empty;
		public GUIStyle cashStyle;

	
	public void Start()
	{
		Application.targetFrameRate = 60;
		
		// If any lookup throws, for example because no object carries a tag, the remaining
		// assignments are skipped and the exception is discarded. Fields already assigned keep
		// their new values; later code such as level_properties.level_state can then fail on a
		// null reference.
		try
		{
			scoreBoard = (Scoreboard)GameObject.FindGameObjectWithTag("Manager").GetComponent(typeof(Scoreboard));
			game_properties =    (Game_Properties)GameObject.FindGameObjectWithTag("Manager").GetComponent(typeof(Game_Properties));
			upgradeList = (UpgradeList)GameObject.FindGameObjectWithTag("Manager").GetComponent(typeof(UpgradeList));
			camera_controller =  (Camera_Controller)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Camera_Controller));
			level_properties  =  (Level_Properties)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Level_Properties));
			
			
			dispenser         =  (Dispenser)GameObject.Find("Dispenser").GetComponent(typeof(Dispenser));
		
			
			tool_manager      =  (rotation_selection)this.gameObject.GetComponent(typeof(rotation_selection));
			input_manager	=	(Input_Manager)this.gameObject.GetComponent(typeof(Input_Manager));
			
			jukebox 					=	(Jukebox)GameObject.FindGameObjectWithTag("Jukebox").GetComponent(typeof(Jukebox));
			
			tool_manager.enabled = true;
		} catch (Exception)
		{
			
		}
		// Reads the saved sound-effects volume, or 1 when no value has been stored, into this
		// object's AudioSource.
		audio.volume = PlayerPrefs.GetFloat("SFX_Volume",1);
		
		bombs = new GameObject[12];
		redBomb = null;
		
		showOptions = false;
		r = 0;
		// Time.timeScale is global and keeps its value across scene loads, so it is reset here in
		// case an earlier scene left the game paused.
		Time.timeScale = 1;
		// gameState takes its starting value from the level rather than from this class.
		gameState = level_properties.level_state;
		
		// The state value 1 is handled here as demo mode. The played flag is keyed by level name,
		// so a level called Mine1 writes demo_Mine1played.
		if(gameState == 1)//Demo mode
		{
			PlayerPrefs.SetInt("demo_"+Application.loadedLevelName+"played",1);
			PlayerPrefs.SetString("demo_Continue_level",Application.loadedLevelName);
		}
		
		uiScale = PlayerPrefs.GetFloat("uiScale",1);
		// Font sizes follow the screen height: at 1080 pixels, 1080 × 0.06 = 64.8, which truncates
		// to 64.
		GUIVictory_levelname.fontSize = (int)(Screen.height*0.06f);
		GUIVictory_score.fontSize = (int)(Screen.height*0.06f);
		current_preview = 0;
		popupTimer = 0;
		// Both strings are built once here from the current score and saved money; with no money
		// saved, the second string is "$0 ".
		scoreString = "SCORE: "+scoreBoard.score;
		moneyString = "$"+PlayerPrefs.GetInt("money",0)+" ";
		previewString = string.Empty;
		// Converting the height to float makes the width-over-height division fractional, and the
		// expression reduces to 2/(w/h + 1). At 1920×1080, w/h ≈ 1.778 and aspect ≈ 0.72. At 4:3
		// it is about 0.857.
		aspect = 2/(Screen.width/UnityScript.Lang.UnityBuiltins.parseFloat(Screen.height)-1+2);
		// Only the next line depends on this test; despite their indentation, the lines after it
		// run every time. With a saved score of 1234, replay_offset becomes 123 (123.4 truncated).
		// With no saved score it keeps its default of 0.
		if(PlayerPrefs.GetInt(Application.loadedLevelName+"score",0) > 0)
			replay_offset = (int)(PlayerPrefs.GetInt(Application.loadedLevelName+"score",0)*.1f);
			
			// Slide offsets come from the screen height. At 1080 pixels, upgrade_slide is 810 +
			// 61.67, truncated to 871, and slot_slide is 756.
			upgrade_slide = (int)(Screen.height*0.75f+Screen.height*0.0571f);
			slot_slide = (int)(Screen.height*0.7f);
			// The XP slider starts at the stored XP total, or 0 when none is saved.
			XPslider = PlayerPrefs.GetInt("xp",0);
			
			// The dev-mode checkbox texture matches the saved flag, and only the value 1 shows it
			// as checked.
			if(PlayerPrefs.GetInt("devMode",0) == 1)
				Dev_tex = Check_yes;
			else
				Dev_tex = Check_no;

		
		// Runs once per Start, after gameState and the scene references have been set.
		StartCoroutine(CheckBombSpeed());
		
	}
	}
