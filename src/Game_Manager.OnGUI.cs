/*
 * Draws the game manager's immediate-mode GUI on every OnGUI call and picks the screen from the
 * integer gameState: nothing while loading (0), the HUD while running (1), a pause menu with an
 * options page and a key-binding page (2), a victory summary with XP and cash (3), an upgrade
 * panel over the HUD (4), the rank-up screen (5) and the fail screen (6). Before the switch it
 * resizes the shared HUD GUIStyles from screen height and uiScale, so a UI Scale change made in
 * options applies from the next pass. Opening options copies saved PlayerPrefs values and the
 * current screen state into fields that the options page then edits. After the switch, popups and
 * the dialog box are drawn for every state.
 */
using UnityEngine;

public partial class Game_Manager :  MonoBehaviour
{
	/// <summary>
	/// Unity calls this once per GUI event, so each branch must redraw everything on every call,
	/// and a GUI.Button returns true only on the event where the click lands. Because the method is
	/// virtual, a subclass can override the whole GUI pass.
	/// </summary>
	public virtual void OnGUI ()
	{

		// The base font size is 4% of screen height. On a 1080-pixel screen that is 43.2, so the
		// HUD styles get 43 at uiScale 1 and (int)21.6 = 21 at uiScale 0.5.
		float fontSize = Screen.height * 0.04f;
		
		// GUIPopup is not multiplied by uiScale, so popups keep one size whatever UI Scale step is
		// chosen.
		GUIPopup.fontSize = (int)(fontSize);
		
		// The HUD styles are shared fields that are resized on every pass. A changed uiScale
		// therefore shows up at once, for example (int)(43.2 * 1.5) = 64 at 1080p on "Very Large".
		HUDTitle.fontSize = (int)(fontSize * uiScale);
		HUDScore.fontSize = (int)(fontSize * uiScale);
		HUDRamp.fontSize = (int)(fontSize * uiScale);
		HUDLRamp.fontSize = (int)(fontSize * uiScale);
		HUDMagnet.fontSize = (int)(fontSize * uiScale);


		HUDBridge.fontSize = (int)(fontSize * uiScale);
		HUDBlockade.fontSize = (int)(fontSize * uiScale);
		// Secondary labels use 60% of the scaled size. At 1080p and uiScale 1 that is (int)25.92 =
		// 25.
		HUDFuseTime.fontSize = (int)(fontSize * 0.6f * uiScale);
		HUDScore2.fontSize = (int)(fontSize * 0.6f * uiScale);
		
		// These XP bar styles are also used on the victory screen, so their text size follows
		// uiScale there as well.
		HUDxp.fontSize = (int)(fontSize * uiScale);
		HUDxp2.fontSize = (int)(fontSize * uiScale);
		HUDxp3.fontSize = (int)(fontSize * uiScale); 
		
		HUDStockItem.fontSize = (int)(fontSize * 0.6f * uiScale);
		HUDBombPreviewGlass.fontSize = (int)(fontSize * 0.6f * uiScale);
		// The bottom padding uses the same 60% size as the text, so the two grow and shrink
		// together.
		HUDBombPreviewGlass.padding.bottom = (int)(fontSize * 0.6f * uiScale);
		
		// The padding is tied to the font size. At 1080p and uiScale 1 the text is (int)23.76 =
		// 23, with 8 px of left padding and 17 px of right padding.
		GUIBombSelect_text.fontSize = (int)(fontSize * 0.55f * uiScale);
		GUIBombSelect_text.padding.left = (int)(fontSize * 0.2f * uiScale);
		GUIBombSelect_text.padding.right =(int)(fontSize * 0.4f * uiScale);


		// A lower GUI.depth draws on top. While the resolution list is open this script's GUI
		// moves back to depth 1, and the list block further down sets depth 0 only while it draws
		// its windows.
		if (showResList)
			GUI.depth = 1;
		else
			GUI.depth = 0;
			

		// Only one screen is drawn per pass. A value outside 0 to 6 draws nothing here, but it
		// still reaches the popups and dialog after the switch.
		switch(gameState){
			//LOADING
			case 0:
			// The loading state draws nothing of its own.
			break;
			//RUNNING
			case 1:
				// The running state shows only the HUD.
				DrawHUD();
			break;
			//PAUSED
			case 2:
				// The full-screen GUI_Paused box is drawn first so the menu that follows sits
				// above it.
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, GUI_Paused);
				
				//-- Main Pause Menu
				if(!showOptions){
					// Sizes come from screen height only, and the x position is centred on
					// Screen.width * 0.5, so the plate keeps its shape on any aspect ratio. The
					// plate is 0.55h wide and starts 0.275h left of centre.
					GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.275f, Screen.height * 0.17f, Screen.height * 0.55f, Screen.height * 0.7f), string.Empty, GUIPause_plate);
					// The four buttons are each 0.4h by 0.1h and step down by 0.13h, at 0.31,
					// 0.44, 0.57 and 0.70 of screen height. Resume calls PauseQuick.
					if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.2f, Screen.height * 0.31f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, GUIPause_resume))
						PauseQuick();
					
					// Reloads the current scene by index, which restarts the level.
					if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.2f, Screen.height * 0.44f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, GUIPause_restart))
						Application.LoadLevel(Application.loadedLevel);
						
					// Opening options copies the current screen and the saved preferences into the
					// fields the options page edits. The defaults passed to PlayerPrefs (1 for
					// most toggles, 0 for devMode, 1.0 for the volumes and scroll speed) apply
					// when nothing has been saved yet.
					if(GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.2f, Screen.height * 0.57f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, GUIPause_options)){
						// Builds the label for the Resolution button, for example "1920x1080".
						resolution = string.Empty + Screen.width + "x" + Screen.height;
						fullScreen = Screen.fullScreen;
						// Comparing with 1 turns each saved int into a bool, so any stored value
						// other than 1 reads as false.
						edgeScroll = PlayerPrefs.GetInt("edgeScroll", 1) ==1;
						tutorialEnabled = PlayerPrefs.GetInt("tutorial", 1) ==1;
						devEnabled = PlayerPrefs.GetInt("devMode", 0) ==1;
						trailsEnabled = PlayerPrefs.GetInt("trails", 1) ==1;
						// Volumes are saved as floats from 0 to 1 but edited as ints from 0 to
						// 100. A saved 0.755 becomes (int)75.5 = 75.
						M_Vol = (int)(PlayerPrefs.GetFloat("Music_Volume", 1f) * 100);
						SFX_Vol = (int)(PlayerPrefs.GetFloat("SFX_Volume", 1f) * 100);
						ScrollSpeed = PlayerPrefs.GetFloat("scroll_speed", 1f);
						// Resetting scroll to 0 opens the page at its top, and the scrollbar stays
						// hidden until scrolling is set again. This also starts the PullUp
						// coroutine.
						scrolling = false;
						scroll = 0;
						StartCoroutine(PullUp());
						
						// Fullscreen_tex must match fullScreen here, because the fullscreen row
						// compares the texture with the toggle to decide whether to call
						// SetResolution. A mismatch would re-apply the resolution on the first
						// pass.
						if (fullScreen)
							Fullscreen_tex = Check_yes;
						else
							Fullscreen_tex = Check_no;
						
						bindingKeys = false;
						// Options always open on the general page, and changingKey is cleared
						// next, so no key prompt carries over from an earlier visit. UpdateKeys
						// runs each time options are opened.
						UpdateKeys();

						//uiscale
						changingKey = string.Empty;
						// uiScales and uiScaleSize are parallel arrays, and currentScale indexes
						// both. Index 2 is "Normal" with a size of 1.
						uiScales =  new string[]{"Very Small", "Small", "Normal", "Large", "Very Large"};
						uiScaleSize = new float[]{0.5f,0.75f,1f,1.25f,1.5f};
						uiScale = PlayerPrefs.GetFloat("uiScale",1f);
						// Finds the saved scale by exact float comparison, and setting i to Length
						// ends the loop at the first match. A saved value that is not one of the
						// five sizes leaves currentScale at whatever it held before.
						for (int i = 0; i<(uiScaleSize).Length; i++)
						{
							if (uiScale == uiScaleSize[i])
							{
								currentScale = i;
								i = (uiScaleSize).Length;
							}
						}
						// From the next pass this case draws the options page. AutoUpdate is
						// started by name, which allows the back buttons to stop it by name.
						showOptions = true;
						StartCoroutine("AutoUpdate");
					}
					
					// Quits to the scene named "demo_main_menu".
					if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.2f, Screen.height * 0.7f, Screen.height * 0.4f, Screen.height * 0.1f), string.Empty, GUIPause_quit))
						Application.LoadLevel("demo_main_menu");
				}
				
				//-- Pause Options Menu
				else{
					//-- OPTIONS SCREEN ------------------------------------------------
					Apply.fontSize = (int)(Screen.height / aspect * 0.05f);
					// Options fonts scale with Screen.height / aspect and not with uiScale, so
					// this page ignores the UI Scale setting.
					FancyFont.fontSize = (int)(Screen.height / aspect * 0.03f);
					FancyFont2.fontSize = (int)(Screen.height / aspect * 0.05f);
					FancyFont3.fontSize = (int)(Screen.height / aspect * 0.03f);
					FancyFont4.fontSize = (int)(Screen.height / aspect * 0.05f);
					FancyFont5.fontSize = (int)(Screen.height / aspect * 0.025f);
					resOption.fontSize = (int)(Screen.height / aspect * 0.025f);

					//-- full size background
					GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.48f, 0 - scroll, Screen.height / aspect * 0.96f, Screen.height * 2.5f), string.Empty, Clipboard);
					
					//regular options menu
					if(!bindingKeys){
						//title plate
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.45f, Screen.height * 0.22f - scroll, Screen.height / aspect * 0.88f, Screen.height * 0.15f), string.Empty, Title);
						// Every y position on this page subtracts scroll, so the whole page moves
						// with the scrollbar. Pressing Keybindings sets bindingKeys, and the key
						// page is drawn from the next pass.
						if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.15f, Screen.height * 0.27f - scroll, Screen.height / aspect * 0.25f, Screen.height * 0.06f), "Keybindings", FancyFont4))
							bindingKeys = true;			
						
						//enable bomb trails
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 1.25f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Enable Bomb Trails", FancyFont);
						// GUI.Toggle returns the new state. The checkbox texture and the saved
						// "trails" value are rewritten on every pass, not only when the state
						// changes.
						trailsEnabled = GUI.Toggle(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.27f, Screen.height * 1.25f - scroll, Screen.height / aspect * 0.03f, Screen.height * 0.05f),trailsEnabled, Trail_tex, CheckBox);
						if(trailsEnabled){
							Trail_tex = Check_yes;
							PlayerPrefs.SetInt("trails", 1);
						}
						else{
							Trail_tex = Check_no;
							PlayerPrefs.SetInt("trails", 0);
						}
						
						//enable dev mode
						if(devEnabled){
							// Dev mode can only be switched off on this page. The row appears only
							// while devEnabled is true, and clicking it clears the saved flag and
							// hides the row.
							GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 1.35f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Enable DevMode", FancyFont);
							if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.27f, Screen.height * 1.35f - scroll, Screen.height / aspect * 0.03f, Screen.height * 0.05f), Dev_tex, CheckBox)){
								PlayerPrefs.SetInt("devMode", 0);
								devEnabled = false;
								Dev_tex = Check_no;
							}
						}
						//dev mode unlock (k)
						else if(Input.GetKeyDown(KeyCode.K)){
							// Pressing K while dev mode is off restarts the AddDev coroutine by
							// name. Stopping it first keeps repeated presses from running several
							// copies at once.
							StopCoroutine("AddDev");
							StartCoroutine("AddDev");
						}
							
						//enable tutorial
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 1.15f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Enable Tutorial", FancyFont);
						// Uses the same pattern as the trails row, saving under the key
						// "tutorial".
						tutorialEnabled = GUI.Toggle(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.27f, Screen.height * 1.15f - scroll, Screen.height / aspect * 0.03f, Screen.height * 0.05f),tutorialEnabled, Tutorial_tex, CheckBox);
						if(tutorialEnabled){
							Tutorial_tex = Check_yes;
							PlayerPrefs.SetInt("tutorial", 1);
						}
						else{
							Tutorial_tex = Check_no;
							PlayerPrefs.SetInt("tutorial", 0);
						}
						
						//edge scroll
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 1.05f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Edge Scrolling", FancyFont);
						// Uses the same pattern, saving under the key "edgeScroll".
						edgeScroll = GUI.Toggle(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.27f, Screen.height * 1.05f - scroll, Screen.height / aspect * 0.03f, Screen.height * 0.05f),edgeScroll, EdgeScroll_tex, CheckBox);
						if(edgeScroll){
							EdgeScroll_tex = Check_yes;
							PlayerPrefs.SetInt("edgeScroll", 1);
						}
						else{
							EdgeScroll_tex = Check_no;
							PlayerPrefs.SetInt("edgeScroll", 0);
						}
						
						//ui scale
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.95f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "UI Scale", FancyFont);
						// Shows the name of the current step, for example "Normal" at index 2.
						GUI.Box(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.05f, Screen.height * 0.95f - scroll, Screen.height / aspect * 0.2f, Screen.height * 0.05f), uiScales[currentScale], FancyFont);
						if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.25f, Screen.height * 0.95f - scroll, Screen.height / aspect * 0.05f, Screen.height * 0.05f), "+", FancyFont3)){
							// The step is capped at the last index, so at index 4 (1.5) the +
							// button does nothing. uiScale is then read back from PlayerPrefs, and
							// the HUD sizes at the top of OnGUI use it from the next pass.
							if(currentScale + 1 < (uiScaleSize).Length){
								currentScale = currentScale + 1;
								PlayerPrefs.SetFloat("uiScale", uiScaleSize[currentScale]);
								uiScale = PlayerPrefs.GetFloat("uiScale",-23f);
							}
						}
						if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.95f - scroll, Screen.height / aspect * 0.05f, Screen.height * 0.05f), "-", FancyFont3)){
							// The step stops at index 0, which is 0.5.
							if(currentScale > 0){
								currentScale = currentScale - 1;
								PlayerPrefs.SetFloat("uiScale", uiScaleSize[currentScale]);					
								uiScale = PlayerPrefs.GetFloat("uiScale",-23f);
							}
						}
						
						//scroll speed
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.85f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Camera Pan Speed", FancyFont); 
						// The slider runs from 0 to 2, and the value is shown with two decimals,
						// such as "1.25". Here only the field changes.
						ScrollSpeed = GUI.HorizontalSlider(new Rect(Screen.width * 0.5f, Screen.height * 0.85f - scroll, Screen.height / aspect * 0.25f, Screen.height * 0.05f), ScrollSpeed, 0 , 2, Slider, Slide_tick);
						GUI.Box(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.27f, Screen.height * 0.85f - scroll, Screen.height / aspect * 0.03f, Screen.height * 0.05f), ScrollSpeed.ToString("F2"), FancyFont);
						
						//SFX volume
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.75f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Effects Volume", FancyFont); 					
						// The int cast truncates the slider's float, so the volume moves in whole
						// steps from 0 to 100. This slider sits at 0.765h, a little below its
						// 0.75h label.
						SFX_Vol = (int)GUI.HorizontalSlider(new Rect(Screen.width * 0.5f, Screen.height * 0.765f - scroll, Screen.height / aspect * 0.25f, Screen.height * 0.05f), SFX_Vol, 0 , 100, Slider, Slide_tick);
						GUI.Box(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.27f, Screen.height * 0.75f - scroll, Screen.height / aspect * 0.03f, Screen.height * 0.05f), string.Empty + SFX_Vol, FancyFont);
						
						//music volume
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.65f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Music Volume", FancyFont); 
						// Uses the same 0 to 100 truncation as the effects slider.
						M_Vol = (int)GUI.HorizontalSlider(new Rect(Screen.width * 0.5f, Screen.height * 0.65f - scroll, Screen.height / aspect * 0.25f, Screen.height * 0.05f), M_Vol, 0 , 100, Slider, Slide_tick);
						GUI.Box(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.27f, Screen.height * 0.65f - scroll, Screen.height / aspect * 0.03f, Screen.height * 0.05f), string.Empty + M_Vol, FancyFont);
						
						//fullscreen
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.55f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Fullscreen", FancyFont);
						fullScreen = GUI.Toggle(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.27f, Screen.height * 0.55f - scroll, Screen.height / aspect * 0.03f, Screen.height * 0.05f),fullScreen, Fullscreen_tex, CheckBox);
						
						// Fullscreen_tex records the last mode that was applied. SetResolution is
						// called only when the toggle disagrees with it, so the window mode
						// changes once per click and not on every pass.
						if(fullScreen){
							if(Fullscreen_tex != Check_yes){
								Screen.SetResolution(Screen.width, Screen.height, fullScreen);
								Fullscreen_tex = Check_yes;
							}
						}
						
						else
							if(Fullscreen_tex != Check_no){
								Screen.SetResolution(Screen.width, Screen.height, fullScreen);
								Fullscreen_tex = Check_no;
							}
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.35f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Quality", FancyFont);
						// Shows the name of the active quality level from QualitySettings.names.
						// The + and - buttons step through the project's quality levels.
						GUI.Box(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.05f, Screen.height * 0.35f - scroll, Screen.height / aspect * 0.2f, Screen.height * 0.05f), QualitySettings.names[QualitySettings.GetQualityLevel()], FancyFont);
						if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.25f, Screen.height * 0.35f - scroll, Screen.height / aspect * 0.05f, Screen.height * 0.05f), "+", FancyFont3)){
							QualitySettings.IncreaseLevel();
						}
						if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.35f - scroll, Screen.height / aspect * 0.05f, Screen.height * 0.05f), "-", FancyFont3)){
							QualitySettings.DecreaseLevel();
						}
						
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.45f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Resolution", FancyFont);
						// Each click opens or closes the resolution list.
						if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.45f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), resolution, FancyFont3)){
							showResList = !showResList;
						}
						
						// The list is made of GUI windows: first a full-screen window with id
						// Length+1, then one small window per resolution with ids 0 to Length-1.
						// The confirm dialog uses Length+2, so none of the ids collide.
						if(showResList){
							// The list windows are drawn at depth 0, and depth goes back to 1
							// after them.
							GUI.depth = 0;
							//full size background
							GUI.Window((Screen.resolutions).Length +1, new Rect(0, 0, Screen.width, Screen.height), unlockRes, string.Empty, FancyFont);
							// The rows stack in reverse order below the Resolution button. The row
							// for r sits at 0.50h + 0.05h * (Length-1-r), so with three
							// resolutions r=2 is at 0.50h, r=1 at 0.55h and r=0 at 0.60h. Each
							// window's title is "WxH". r is a field, not a local.
							for(r = 0; r < Screen.resolutions.Length; r++)
							GUI.Window(r, new Rect(Screen.width * 0.5f , Screen.height * 0.45f - scroll + Screen.height * 0.05f + Screen.height * 0.05f * (Screen.resolutions.Length - (1+r)), Screen.height / aspect * 0.3f, Screen.height * 0.05f), resWindow, string.Empty + Screen.resolutions[r].width + "x" + Screen.resolutions[r].height, resOption);
							GUI.depth = 1;
						}

						// The scrollbar is drawn only while scrolling is set. It runs from 0 to
						// 1.5 times screen height with a thumb of size 1, and that range bounds
						// scroll and so how far the page can move.
						if (scrolling)
							scroll = GUI.VerticalScrollbar (new Rect (Screen.width*0.5f + Screen.height/ aspect * 0.45f, Screen.height*0.2f, Screen.height/ aspect * 0.05f,Screen.height*0.8f), scroll, 1f, 0, Screen.height*1.5f );
						
						// The top fade appears once the page has scrolled more than 5 pixels.
						if (scroll > 5)
							GUI.Box(new Rect(0, 0, Screen.width, Screen.height*0.1f), string.Empty, Gradient);
							
						// Rotating the GUI matrix 180 degrees around the screen centre makes the
						// same top-edge Gradient box draw upside down at the bottom edge. The
						// second rotation restores the matrix; without it, every control after it
						// would be drawn rotated.
						GUIUtility.RotateAroundPivot(180,new Vector2(Screen.width*0.5f, Screen.height*0.5f));
						
						// The bottom fade shows while scroll is below 0.98 of screen height.
						if (scroll < (Screen.height*0.98f))
							GUI.Box(new Rect(0, 0, Screen.width, Screen.height*0.1f), string.Empty, Gradient);
							
						GUIUtility.RotateAroundPivot(180,new Vector2(Screen.width*0.5f, Screen.height*0.5f));
						
						
						// Back returns to the main pause menu and stops the AutoUpdate coroutine
						// started when options opened.
						if (GUI.Button(new Rect(0, 0, Screen.height/ aspect * 0.2f, Screen.height*0.08f), string.Empty, menu_back)){
							showOptions =false;
							StopCoroutine("AutoUpdate");
						}
						// This only raises showConfirmDialog. The dialog itself is drawn at the
						// end of the options branch.
						if (GUI.Button(new Rect(Screen.width - Screen.height/ aspect * 0.2f, 0, Screen.height/ aspect  * 0.2f, Screen.height*0.09f), string.Empty, ResetData))
							showConfirmDialog = true;
					}
					
					//binding keys menu
					else{
						//keys title
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.4f, Screen.height * 0.27f - scroll, Screen.height / aspect * 0.25f, Screen.height * 0.06f), "Keybindings", FancyFont2);
						// Clearing changingKey also removes the "Press a key to bind" overlay.
						if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.16f, Screen.height * 0.27f - scroll, Screen.height / aspect * 0.26f, Screen.height * 0.06f), "Back to Options", FancyFont3))
						{
							bindingKeys = false;
							changingKey = string.Empty;
						}
						
						//---------------------------------------------------game mechanics bindings---------------------------------
						
						//game mechanics binding
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.4f, Screen.height * 0.35f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Game Mechanics", FancyFont);
						//spawnbomb binding
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.42f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Spawn Bomb", FancyFont);
						// The button width grows with the label. A label of n characters gives
						// (n-1)*0.02h + 0.08h, so a one-character key is 0.08h wide and a
						// five-character label is 0.16h. A click only stores which binding is
						// being changed in changingKey.
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 0.42f - scroll, ((spawnBomb).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), spawnBomb, FancyFont5)){
							changingKey = "spawnBomb";
						}
						//increasespeed binding
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.52f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Increase Game Speed", FancyFont);
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 0.52f - scroll, ((speedUp).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), speedUp, FancyFont5)){
							changingKey = "speedUp";
						}
						//decreasespeed binding
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.62f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Decrease Game Speed", FancyFont); 
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 0.62f - scroll, ((slowDown).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), slowDown, FancyFont5)){
							changingKey = "slowDown";
						}
						//upgrade menu binding
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.72f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Upgrade Menu", FancyFont); 					
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 0.72f - scroll, ((upgradeMenu).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), upgradeMenu, FancyFont5)){
							// The string stored here is "upgrades", not the field name
							// upgradeMenu. Any code that reads changingKey must use the same
							// string.
							changingKey = "upgrades";
						}
						//bombselect binding
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.82f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Bomb Select Menu", FancyFont); 
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 0.82f - scroll, ((bombSelMenu).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), bombSelMenu, FancyFont5)){
							// The string stored here is "bombSel", not the field name bombSelMenu.
							changingKey = "bombSel";
						}
						//tutorial hotkey binding
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 0.92f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Toggle Hints", FancyFont); 
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 0.92f - scroll, ((hintHotkey).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), hintHotkey, FancyFont5)){
							changingKey = "hintHotkey";
						}
						
						//magnet binding
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 1.02f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Toggle Magnets", FancyFont); 
						// The string stored for every other row matches its field name, as
						// "magnetToggle" does here.
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 1.02f - scroll, ((magnetToggle).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), magnetToggle, FancyFont5)){
							changingKey = "magnetToggle";
						}

						//reset tools binding
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 1.12f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Reset Tools", FancyFont); 
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 1.12f - scroll, ((toolReset).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), toolReset, FancyFont5)){
							changingKey = "toolReset";
						}
						
						//modifier key
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 1.22f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Modifier", FancyFont); 
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 1.22f - scroll, ((modifier).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), modifier, FancyFont5)){
							changingKey = "modifier";
						}

						//music controls
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.4f, Screen.height * 1.35f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Music Controls", FancyFont);
						//volume down
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 1.42f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Decrease Volume", FancyFont); 
						// This row starts the Music Controls group and uses the same width rule as
						// the mechanics rows.
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 1.42f - scroll, ((volumeDown).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), volumeDown, FancyFont5)){
							changingKey = "volumeDown";
						}
						//volume up
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 1.52f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Increase Volume", FancyFont); 
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 1.52f - scroll, ((volumeUp).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), volumeUp, FancyFont5)){
							changingKey = "volumeUp";
						}
						//skip track
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 1.62f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Skip Current Track", FancyFont); 
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 1.62f - scroll, ((skipTrack).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), skipTrack, FancyFont5)){
							changingKey = "skipTrack";
						}
						
						//Bomb Quick Selects
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.4f, Screen.height * 1.75f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Bomb Quick Selects", FancyFont);
						//select regular bomb
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 1.82f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Standard Ordnance", FancyFont); 
						// This row starts the bomb quick-select group, with rows 0.1h apart from
						// 1.82h down to 2.12h.
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 1.82f - scroll, ((selectStandardBomb).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), selectStandardBomb, FancyFont5)){
							changingKey = "selectStandardBomb";
						}
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 1.92f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Dynamite", FancyFont); 
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 1.92f - scroll, ((selectDynamite).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), selectDynamite, FancyFont5)){
							changingKey = "selectDynamite";
						}
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 2.02f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "Litterbug", FancyFont); 
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 2.02f - scroll, ((selectLitterbug).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), selectLitterbug, FancyFont5)){
							changingKey = "selectLitterbug";
						}
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height / aspect * 0.35f, Screen.height * 2.12f - scroll, Screen.height / aspect * 0.3f, Screen.height * 0.05f), "WARP Drum", FancyFont); 
						if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height / aspect * 0.22f, Screen.height * 2.12f - scroll, ((selectWARP).Length -1) * Screen.height * 0.02f + Screen.height * 0.08f, Screen.height * 0.08f), selectWARP, FancyFont5)){
							changingKey = "selectWARP";
						}
						
						// Any non-empty changingKey covers the screen with the prompt. It is drawn
						// after the rows, so it sits on top of them.
						if(changingKey != string.Empty)
							GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Press a key to bind", Apply);
						
						// The key page repeats the general page's scrollbar, fades, back button
						// and reset button, so both pages scroll and exit the same way.
						if (scrolling)
							scroll = GUI.VerticalScrollbar (new Rect (Screen.width*0.5f + Screen.height/ aspect * 0.45f, Screen.height*0.2f, Screen.height/ aspect * 0.05f,Screen.height*0.8f), scroll, 1f, 0, Screen.height*1.5f );
						
						if (scroll > 5)
							GUI.Box(new Rect(0, 0, Screen.width, Screen.height*0.1f), string.Empty, Gradient);
							
						GUIUtility.RotateAroundPivot(180,new Vector2(Screen.width*0.5f, Screen.height*0.5f));
						
						if (scroll < (Screen.height*0.98f))
							GUI.Box(new Rect(0, 0, Screen.width, Screen.height*0.1f), string.Empty, Gradient);
							
						GUIUtility.RotateAroundPivot(180,new Vector2(Screen.width*0.5f, Screen.height*0.5f));
						
						
						// Back leaves options completely, not just the key page, and stops
						// AutoUpdate.
						if (GUI.Button(new Rect(0, 0, Screen.height/ aspect * 0.2f, Screen.height*0.08f), string.Empty, menu_back)){
							showOptions =false;
							StopCoroutine("AutoUpdate");
						}
						if (GUI.Button(new Rect(Screen.width - Screen.height/ aspect * 0.2f, 0, Screen.height/ aspect  * 0.2f, Screen.height*0.09f), string.Empty, ResetData))
							showConfirmDialog = true;						
					}
					
					// The modal window uses id Length+2, which stays clear of the resolution
					// windows, and it is drawn on both options pages. While showConfirmDialog is
					// true it keeps input from the rest of the GUI.
					if(showConfirmDialog)
						GUI.ModalWindow((Screen.resolutions).Length +2, new Rect(0, 0, Screen.width, Screen.height), DrawConfirm, string.Empty, FancyFont);
				}
			break;
			
			//VICTORY
			case 3:
				//-- Styles
				GUIVictory_score.fontSize = (int)(fontSize);
				// The level name is 1.54 times the base font. The victory screen's sizes ignore
				// uiScale.
				GUIVictory_levelname.fontSize = (int)(fontSize * 1.54f);
				
				//-- Victory info
				GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.4f, Screen.height * 0.2f - victory_drop_down, Screen.height * 0.8f, Screen.height * 0.5f), string.Empty, GUIVictory_top_plate);
				
				// Every victory y position subtracts victory_drop_down, so changing that value
				// slides the whole panel. Next goes to the rank-up state 5 after GetRankUpItems
				// when rankUp is set; otherwise it loads level_properties.next_level.
				if(GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.04f, Screen.height * 0.6f - victory_drop_down, Screen.height * 0.32f, Screen.height * 0.08f), string.Empty, GUIVictory_next))			//-- Next level
					if(rankUp){
						GetRankUpItems();
						gameState = 5;
					}
					else
						Application.LoadLevel(level_properties.next_level);
				
				if(GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.35f, Screen.height * 0.6f - victory_drop_down, Screen.height * 0.32f, Screen.height * 0.08f), string.Empty, GUIVictory_restart))			//-- Redo level
					Application.LoadLevel(Application.loadedLevel);
				
				// Shows the loaded scene's name as the level title.
				GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.4f, Screen.height * 0.33f - victory_drop_down, Screen.height * 0.8f, Screen.height * 0.08f), string.Empty + Application.loadedLevelName, GUIVictory_levelname);
				GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.35f, Screen.height * 0.425f - victory_drop_down, Screen.height * 0.35f, Screen.height * 0.05f), "Score: " + scoreBoard.score, GUIVictory_score);
				// The test is strictly greater than, so a score equal to the high score shows the
				// old "Highscore:" line.
				if(scoreBoard.score > scoreBoard.highScore)
					GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0f, Screen.height * 0.425f - victory_drop_down, Screen.height * 0.35f, Screen.height * 0.05f), "*New Highscore!*", GUIVictory_score);
				else
					GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0f, Screen.height * 0.425f - victory_drop_down, Screen.height * 0.35f, Screen.height * 0.05f), "Highscore: " + scoreBoard.highScore, GUIVictory_score);

				// The current rank is shown left of the XP bar and rank+1 to its right.
				GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.35f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.05f, Screen.height * 0.05f), string.Empty + scoreBoard.rank, GUIVictory_score);
				GUI.Box(new Rect(Screen.width * 0.5f + Screen.height * 0.3f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.05f, Screen.height * 0.05f), string.Empty + (scoreBoard.rank + 1), GUIVictory_score);

				// After a rank-up the bar is drawn full with "RANK UP!" and no progress fill.
				if(rankUp){	
					//XP bar without progress
					GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.6f, Screen.height * 0.05f), string.Empty, HUDxp);
					GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.6f, Screen.height * 0.05f), "RANK UP!", HUDxp2);
					// The XP gain is a percentage of the current rank's span. With
					// Ranks[rank]=100, Ranks[rank+1]=300, round_xp=50 and replay_offset=0, that
					// gives 50/200*100 = 25%. The 1f factor forces float division, and reading
					// Ranks[rank+1] requires rank to be below the last index.
					GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.35f, Screen.height * 0.525f - victory_drop_down, Screen.height * 0.35f, Screen.height * 0.05f), "XP: +" + (100*((scoreBoard.round_xp-replay_offset)/(1f*game_properties.Ranks[scoreBoard.rank+1]-game_properties.Ranks[scoreBoard.rank]))).ToString("F0") + "%", GUIVictory_score);
					GUI.color = new Color(5f/255f,154f/255f,0f/255f,1);
					// Cash subtracts the same replay_offset as XP and is tinted green, and
					// GUI.color is reset to white straight after.
					GUI.Box(new Rect(Screen.width * 0.5f, Screen.height * 0.525f - victory_drop_down, Screen.height * 0.35f, Screen.height * 0.05f), "Cash: +$" + (scoreBoard.round_money - replay_offset).ToString("F0"), GUIVictory_score);
					GUI.color = Color.white;
				}
				else{
					//XP bar without progress
					GUI.color = new Color(0.5f, 0.5f, 0.5f, 0.3f);
					// A grey, translucent full-width bar serves as the empty track behind the
					// fill.
					GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.6f, Screen.height * 0.05f), string.Empty, HUDxp);
					GUI.color = Color.white;
					//do base xp
					if(replay_offset < scoreBoard.xp+scoreBoard.round_xp-game_properties.Ranks[scoreBoard.rank]){
						//Pre-existing xp
						GUI.color = new Color(221f/255f,135f/255f,63f/255f);
						// The orange fill spans (xp + round_xp - replay_offset - Ranks[rank]) /
						// span. With xp=150, round_xp=50, offset 0 and ranks 100/300, that is
						// 100/200, so the bar is 0.5 * 0.6h = 0.3h wide.
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.6f*((scoreBoard.xp+scoreBoard.round_xp-replay_offset-game_properties.Ranks[scoreBoard.rank])/(1f*game_properties.Ranks[scoreBoard.rank+1]-game_properties.Ranks[scoreBoard.rank])), Screen.height * 0.05f), string.Empty, HUDxp);
						GUI.color = Color.white;
						//Gained xp
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.6f*((scoreBoard.xp-game_properties.Ranks[scoreBoard.rank])/(1f*game_properties.Ranks[scoreBoard.rank+1]-game_properties.Ranks[scoreBoard.rank])), Screen.height * 0.05f), string.Empty, HUDxp);
						// A white bar for (xp - Ranks[rank]) / span, 50/200 = 25% in the same
						// example, is drawn over the orange fill, leaving only its 25% to 50%
						// stretch orange. The label shows the combined 50%.
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.6f, Screen.height * 0.05f), (100*((scoreBoard.xp+scoreBoard.round_xp-replay_offset-game_properties.Ranks[scoreBoard.rank])/(1f*game_properties.Ranks[scoreBoard.rank+1]-game_properties.Ranks[scoreBoard.rank]))).ToString("F0") + "%", HUDxp2);
					}
					else if(replay_offset >scoreBoard.round_xp){
						//Pre-existing xp
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.6f*((scoreBoard.xp-game_properties.Ranks[scoreBoard.rank])/(1f*game_properties.Ranks[scoreBoard.rank+1]-game_properties.Ranks[scoreBoard.rank])), Screen.height * 0.05f), string.Empty, HUDxp);
						// This branch runs only when the first test failed and replay_offset
						// exceeds round_xp. It draws just the xp part of the bar and labels it
						// "0%".
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.6f, Screen.height * 0.05f), "0%", HUDxp2);
					}
					else{
						//Pre-existing xp
						GUI.color = new Color(221f/255f,135f/255f,63f/255f);
						// This branch has the same bars as the first but without replay_offset, so
						// the whole of round_xp counts as gained.
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.6f*((scoreBoard.xp+scoreBoard.round_xp-game_properties.Ranks[scoreBoard.rank])/(1f*game_properties.Ranks[scoreBoard.rank+1]-game_properties.Ranks[scoreBoard.rank])), Screen.height * 0.05f), string.Empty, HUDxp);
						GUI.color = Color.white;
						//Gained xp
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.6f*((scoreBoard.xp-game_properties.Ranks[scoreBoard.rank])/(1f*game_properties.Ranks[scoreBoard.rank+1]-game_properties.Ranks[scoreBoard.rank])), Screen.height * 0.05f), string.Empty, HUDxp);
						// The label shows (xp + round_xp - Ranks[rank]) / span as a whole
						// percentage.
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.475f - victory_drop_down, Screen.height * 0.6f, Screen.height * 0.05f), (100*((scoreBoard.xp+scoreBoard.round_xp-game_properties.Ranks[scoreBoard.rank])/(1f*game_properties.Ranks[scoreBoard.rank+1]-game_properties.Ranks[scoreBoard.rank]))).ToString("F0") + "%", HUDxp2);
					}
					
					// XP and cash gains are listed only when round_xp exceeds replay_offset;
					// otherwise a single prompt line takes their place.
					if(scoreBoard.round_xp > replay_offset){
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.35f, Screen.height * 0.525f - victory_drop_down, Screen.height * 0.35f, Screen.height * 0.05f), "XP: +" + (100 * ((scoreBoard.round_xp - replay_offset)/(1f*game_properties.Ranks[scoreBoard.rank+1]-game_properties.Ranks[scoreBoard.rank]))).ToString("F0") + "%", GUIVictory_score);
						GUI.color = new Color(5f/255f,154f/255f,0f/255f,1);
						GUI.Box(new Rect(Screen.width * 0.5f, Screen.height * 0.525f - victory_drop_down, Screen.height * 0.35f, Screen.height * 0.05f), "Cash: +$" + (scoreBoard.round_money - replay_offset).ToString("F0"), GUIVictory_score);
						GUI.color = Color.white;
					}
					else{
						GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.525f - victory_drop_down, Screen.height * 0.6f, Screen.height * 0.05f), "Beat the Highscore for more XP and $", GUIVictory_score);
					}
				}

			break;
			//UPGRADE
			case 4:
				//-- Hide HUD
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, GUI_Paused);
				
				//-- Show Last State
				DrawHUD();
				
				//-- Upgrade Segment
				GUIUpgrade_description.fontSize = (int)(fontSize*0.5f*uiScale);
				// Unlike the victory screen, the upgrade panel's fonts follow uiScale.
				GUIUpgrade_item.fontSize = (int)(fontSize*uiScale);
				GUIUpgrade_slot.fontSize = (int)(fontSize*uiScale);
				GUIUpgrade_label.fontSize = (int)(fontSize*uiScale*0.5f);
				// The description's text offset and right padding also scale with uiScale, so the
				// text keeps its place inside the plate.
				GUIUpgrade_description.contentOffset = new Vector2(fontSize*0.3f*uiScale,fontSize*0.25f*uiScale);
				GUIUpgrade_description.padding.right = (int)(20*uiScale);
				
				//supply plate
				GUI.Box(new Rect(0 - upgrade_slide*uiScale, Screen.height*0.5f - Screen.height*0.3f*uiScale, Screen.height*0.75f*uiScale, Screen.height*0.6f*uiScale), string.Empty, GUIUpgrade_plate);
				// The cover is drawn over the plate with the same rect, so both slide together.
				GUI.Box(new Rect(0 - upgrade_slide*uiScale, Screen.height*0.5f - Screen.height*0.3f*uiScale, Screen.height*0.75f*uiScale, Screen.height*0.6f*uiScale), string.Empty, demo_upgrades_cover);

				// The button sits at the plate's right edge (x 0.7385h against a plate 0.75h wide)
				// and is vertically centred, since its top is 0.5h minus half its 0.234375h
				// height. upgrade_slide, scaled by uiScale, moves the plate, cover and button left
				// together.
				if (GUI.Button(new Rect(Screen.height*0.7385f*uiScale - upgrade_slide*uiScale, Screen.height*0.5f - Screen.height * 0.1171875f*uiScale, Screen.height*0.0667f*uiScale, Screen.height*0.234375f*uiScale), string.Empty, GUIUpgrade_upgrade)){
					// Plays gui_click at the saved effects volume, then calls PauseQuick with 4.
					audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
					PauseQuick(4);
				}
			
			break;
			//CUTSCENE
			case 5:
				// State 5 is the rank-up screen, which is reached from the victory Next button.
				DrawRankUp();
			break;
			//Fail State
			case 6:
				// State 6 draws only the fail screen.
				DrawFailScreen();
			break;
			// Unknown states draw nothing here. After the switch, the popups and dialog box are
			// drawn in every state, and purchaseConfirmed is overwritten with DrawDialogBox's
			// result on each pass.
			default:
			break;
		}
		
		//-- Popups
		DrawPopups();
		
		//-- Confirm Box
		purchaseConfirmed = DrawDialogBox();
		
	}
}
