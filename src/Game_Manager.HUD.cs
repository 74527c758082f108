/*
 * Draws the in-game heads-up display with Unity's immediate-mode GUI and applies the player's
 * clicks on it in the same pass. Each call redraws every control, so the method has to run once
 * per GUI event. A click changes Game_Manager state such as the selected bomb, fuse time, chain
 * length, magnet and hint flags, and also calls into the dispenser, the scoreboard, PlayerPrefs
 * and the scene's tagged objects. Every rectangle is sized from Screen.height times uiScale, so
 * the layout scales with window height. Tooltips come from each control's GUIContent and fade in
 * at the end using tooltipStep.
 */
using UnityEngine;

public partial class Game_Manager : MonoBehaviour {
	
	public virtual void DrawHUD () {
		// Bomb type 0 gets no price label. Any other selection shows its per-spawn cost, so a
		// selection of 2 with a cost of 15 shows "$15".
		if (current_preview != 0)
			previewString = "$" + upgradeList.getBombType(current_preview).perSpawnCost;
		else
			previewString = string.Empty;

		string key;
		// Turns the modifier key's input name into a short label for the Clear button's tooltip.
		// Any name not listed here is shown unchanged.
		if (input_manager.modifier == "left shift")
			key = "Shift";
		else if (input_manager.modifier == "left ctrl")
			key = "Ctrl";
		else if (input_manager.modifier == "left alt")
			key = "Alt";
		else if (input_manager.modifier == "backspace")
			key = "Bksp";
		else
			key = input_manager.modifier;
		
		// Anchored bottom-left: y is Screen.height minus an offset. With a height of 1000 and
		// uiScale 1, this preview sits at x 52, y 825 and is 120 by 120.
		GUI.Box (new Rect ( Screen.height*0.052f*uiScale, Screen.height-Screen.height*0.175f*uiScale, Screen.height*0.12f*uiScale, Screen.height*0.12f*uiScale ), circle_grad, HUDBombPreview[current_preview]);
		// Drawn after the preview so the glass lies on top of it. It is 0.02 larger and shifted
		// 0.01 left and up, so both share the same centre (0.112 across).
		GUI.Box (new Rect ( Screen.height*0.042f*uiScale, Screen.height-Screen.height*0.185f*uiScale, Screen.height*0.14f*uiScale, Screen.height*0.14f*uiScale ), previewString, HUDBombPreviewGlass);
		// Concatenating with string.Empty turns the number into text. The chain count below uses
		// the same style and sits above the preview, matching the chain buttons at the same
		// height.
		GUI.Box (new Rect ( Screen.height*0.082f*uiScale, Screen.height-Screen.height*0.04f*uiScale, Screen.height*0.06f*uiScale, Screen.height*0.03f*uiScale ), string.Empty+fuse_time, HUDFuseTime);
		GUI.Box (new Rect ( Screen.height*0.082f*uiScale, Screen.height-Screen.height*0.22f*uiScale, Screen.height*0.06f*uiScale, Screen.height*0.03f*uiScale ), string.Empty+dispenser.bomb_chain, HUDFuseTime);

		// GUI.color stays in effect for every later GUI call until it is changed, so the five tool
		// icons draw at 70% alpha until the reset below.
		Color color_fade = GUI.color;
		color_fade.a = 0.7f;
		GUI.color = color_fade;
		// Five icons, each 0.04 wide, placed every 0.05 at offsets -0.12, -0.07, -0.02, 0.03 and
		// 0.08 from screen centre. The row spans -0.12 to +0.12, so it is centred.
		GUI.Box (new Rect ( Screen.width*0.5f - Screen.height*0.12f*uiScale, Screen.height-Screen.height*0.066f*uiScale, Screen.height*0.04f*uiScale, Screen.height*0.04f*uiScale ), string.Empty, HUDRamp);
		GUI.Box (new Rect ( Screen.width*0.5f - Screen.height*0.07f*uiScale, Screen.height-Screen.height*0.066f*uiScale, Screen.height*0.04f*uiScale, Screen.height*0.04f*uiScale ), string.Empty, HUDBridge);
		GUI.Box (new Rect ( Screen.width*0.5f - Screen.height*0.02f*uiScale, Screen.height-Screen.height*0.066f*uiScale, Screen.height*0.04f*uiScale, Screen.height*0.04f*uiScale ), string.Empty, HUDBlockade);
		GUI.Box (new Rect ( Screen.width*0.5f + Screen.height*0.03f*uiScale, Screen.height-Screen.height*0.066f*uiScale, Screen.height*0.04f*uiScale, Screen.height*0.04f*uiScale ), string.Empty, HUDLRamp);
		GUI.Box (new Rect ( Screen.width*0.5f + Screen.height*0.08f*uiScale, Screen.height-Screen.height*0.066f*uiScale, Screen.height*0.04f*uiScale, Screen.height*0.04f*uiScale ), string.Empty, HUDMagnet);

		// Alpha goes back to 1 so the stock counts and everything after them are drawn opaque.
		Color color_opaque = GUI.color;
		color_opaque.a = 1;
		GUI.color = color_opaque;
		// Stock counts sit under the icons at the same x offsets, keeping each count aligned with
		// its tool.
		GUI.Box (new Rect ( Screen.width*0.5f - Screen.height*0.12f*uiScale, Screen.height-Screen.height*0.025f*uiScale, Screen.height*0.04f*uiScale, Screen.height*0.025f*uiScale ), string.Empty+level_properties.rampStock, HUDStockItem);
		GUI.Box (new Rect ( Screen.width*0.5f - Screen.height*0.07f*uiScale, Screen.height-Screen.height*0.025f*uiScale, Screen.height*0.04f*uiScale, Screen.height*0.025f*uiScale ), string.Empty+level_properties.bridgeStock, HUDStockItem);
		GUI.Box (new Rect ( Screen.width*0.5f - Screen.height*0.02f*uiScale, Screen.height-Screen.height*0.025f*uiScale, Screen.height*0.04f*uiScale, Screen.height*0.025f*uiScale ), string.Empty+level_properties.blockadeStock, HUDStockItem);
		GUI.Box (new Rect ( Screen.width*0.5f + Screen.height*0.03f*uiScale, Screen.height-Screen.height*0.025f*uiScale, Screen.height*0.04f*uiScale, Screen.height*0.025f*uiScale ), string.Empty+level_properties.lRampStock, HUDStockItem);
		GUI.Box (new Rect ( Screen.width*0.5f + Screen.height*0.08f*uiScale, Screen.height-Screen.height*0.025f*uiScale, Screen.height*0.04f*uiScale, Screen.height*0.025f*uiScale ), string.Empty+level_properties.magnetStock, HUDStockItem);

		// The empty text with a tooltip string leaves the art to the style. The tooltip text feeds
		// the fade logic at the end of the method.
		if (GUI.Button (new Rect ( Screen.height*0.011f*uiScale, Screen.height-Screen.height*0.165f*uiScale, Screen.height*0.05f*uiScale, Screen.height*0.1f*uiScale ), new GUIContent(string.Empty, "Toggle Upgrades Menu (" + input_manager.upgradeMenu+")"), HUDUpgradesButton )) {
			// Every button click reads SFX_Volume from PlayerPrefs, with a default of 1 when the
			// key has never been saved.
			audio.PlayOneShot(gui_click,PlayerPrefs.GetFloat("SFX_Volume",1));
			PauseQuick(4);
		}

		// The bomb panel has four slots placed every 0.08 (at 0.21, 0.29, 0.37 and 0.45), so the
		// slots touch. An unlocked slot is a button that selects the bomb and sets
		// current_preview. Any other slot is a plain box showing icons[0].
		if (show_bombs) {
			GUI.Box (new Rect ( Screen.height*0.161f*uiScale, Screen.height-Screen.height*0.165f*uiScale, Screen.height*0.436f*uiScale, Screen.height*0.1f*uiScale ), string.Empty, GUIBombSelect_plate);
			// Slot 0 becomes a button only when its status is exactly 1.
			if (upgradeList.bombTypes[0].status == 1) {
				if (GUI.Button (new Rect ( Screen.height*0.21f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ), upgradeList.getBombType(0).getActiveIcon(), GUIUpgrade_item)) {
					dispenser.ChangeBomb(0);
					current_preview = 0;
				}
				// Event.current.mousePosition uses the same GUI coordinates as the rectangles, so
				// the button's own rect doubles as the hover test. Every slot shows its
				// description in the same box above the panel.
				if (new Rect( Screen.height*0.21f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ).Contains(Event.current.mousePosition))
					GUI.Box (new Rect ( Screen.height*0.185f*uiScale, Screen.height-Screen.height*0.226f*uiScale, Screen.height*0.37f*uiScale, Screen.height*0.06f*uiScale ), "<i><b><color=orange>Standard Ordnance</color></b></i> \n Simple black powder bomb.", GUIBombSelect_text);
			} else {
				// A Box cannot be clicked, so a locked bomb still shows its icon and hover text
				// but cannot be selected.
				GUI.Box (new Rect ( Screen.height*0.21f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ), upgradeList.getBombType(0).icons[0], GUIUpgrade_item);
				if (new Rect( Screen.height*0.21f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ).Contains(Event.current.mousePosition))
					GUI.Box (new Rect ( Screen.height*0.185f*uiScale, Screen.height-Screen.height*0.226f*uiScale, Screen.height*0.37f*uiScale, Screen.height*0.06f*uiScale ), "<i><b><color=orange>Standard Ordnance</color></b></i> \n Simple black powder bomb.", GUIBombSelect_text);
			}

			// Unlike the other slots, this one is clickable for any status other than -1, and its
			// button always shows icons[2].
			if (upgradeList.bombTypes[1].status != -1) {
				if (GUI.Button (new Rect ( Screen.height*0.29f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ), upgradeList.getBombType(1).icons[2], GUIUpgrade_item)) {
					dispenser.ChangeBomb(1);
					current_preview = 1;
				}
				if (new Rect( Screen.height*0.29f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ).Contains(Event.current.mousePosition))
					GUI.Box (new Rect ( Screen.height*0.185f*uiScale, Screen.height-Screen.height*0.226f*uiScale, Screen.height*0.37f*uiScale, Screen.height*0.06f*uiScale ), "<i><b><color=orange>Dynamite Wheel</color></b></i> (<color=green>$" +upgradeList.getBombType(1).perSpawnCost + "</color> per spawn) \n Bundle of dynamite.", GUIBombSelect_text);
			} else {
				GUI.Box (new Rect ( Screen.height*0.29f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ), upgradeList.getBombType(1).icons[0], GUIUpgrade_item);
				if (new Rect( Screen.height*0.29f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ).Contains(Event.current.mousePosition))
					GUI.Box (new Rect ( Screen.height*0.185f*uiScale, Screen.height-Screen.height*0.226f*uiScale, Screen.height*0.37f*uiScale, Screen.height*0.06f*uiScale ), "<i><b><color=orange>Dynamite Wheel</color></b></i> (<color=green>$" +upgradeList.getBombType(1).perSpawnCost + "</color> per spawn) \n Bundle of dynamite.", GUIBombSelect_text);
			}

			// Slots 2 and 3 follow slot 0's rule: status must be 1, and the active icon comes from
			// getActiveIcon.
			if (upgradeList.bombTypes[2].status == 1) {
				if (GUI.Button (new Rect ( Screen.height*0.37f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ), upgradeList.getBombType(2).getActiveIcon(), GUIUpgrade_item)) {
					dispenser.ChangeBomb(2);
					current_preview = 2;
				}
				if (new Rect( Screen.height*0.37f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ).Contains(Event.current.mousePosition))
					GUI.Box (new Rect ( Screen.height*0.185f*uiScale, Screen.height-Screen.height*0.226f*uiScale, Screen.height*0.37f*uiScale, Screen.height*0.06f*uiScale ), "<i><b><color=orange>Litterbug</color></b></i> (<color=green>$" +upgradeList.getBombType(2).perSpawnCost + "</color> per spawn) \n Violent fragmentation bomb.", GUIBombSelect_text);
			} else {
				GUI.Box (new Rect ( Screen.height*0.37f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ), upgradeList.getBombType(2).icons[0], GUIUpgrade_item);
				if (new Rect( Screen.height*0.37f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ).Contains(Event.current.mousePosition))
					GUI.Box (new Rect ( Screen.height*0.185f*uiScale, Screen.height-Screen.height*0.226f*uiScale, Screen.height*0.37f*uiScale, Screen.height*0.06f*uiScale ), "<i><b><color=orange>Litterbug</color></b></i> (<color=green>$" +upgradeList.getBombType(2).perSpawnCost + "</color> per spawn) \n Violent fragmentation bomb.", GUIBombSelect_text);
			}

			if (upgradeList.bombTypes[3].status == 1) {
				if (GUI.Button (new Rect ( Screen.height*0.45f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ), upgradeList.getBombType(3).getActiveIcon(), GUIUpgrade_item)) {
					dispenser.ChangeBomb(3);
					current_preview = 3;
				}
				if (new Rect( Screen.height*0.45f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ).Contains(Event.current.mousePosition))
					GUI.Box (new Rect ( Screen.height*0.185f*uiScale, Screen.height-Screen.height*0.226f*uiScale, Screen.height*0.37f*uiScale, Screen.height*0.06f*uiScale ), "<i><b><color=orange>WARP Drum</color></b></i> (<color=green>$" +upgradeList.getBombType(3).perSpawnCost + "</color> per spawn) \n Sonic bomb that loosens ore.", GUIBombSelect_text);
			} else {
				GUI.Box (new Rect ( Screen.height*0.45f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ), upgradeList.getBombType(3).icons[0], GUIUpgrade_item);
				if (new Rect( Screen.height*0.45f*uiScale, Screen.height-Screen.height*0.155f*uiScale, Screen.height*0.08f*uiScale, Screen.height*0.08f*uiScale ).Contains(Event.current.mousePosition))
					GUI.Box (new Rect ( Screen.height*0.185f*uiScale, Screen.height-Screen.height*0.226f*uiScale, Screen.height*0.37f*uiScale, Screen.height*0.06f*uiScale ), "<i><b><color=orange>WARP Drum</color></b></i> (<color=green>$" +upgradeList.getBombType(3).perSpawnCost + "</color> per spawn) \n Sonic bomb that loosens ore.", GUIBombSelect_text);
			}

			// The minimise button lies inside the plate's right end. The plate runs from 0.161 to
			// 0.597, and this button from 0.536 to 0.586.
			if (GUI.Button (new Rect ( Screen.height*0.536f*uiScale, Screen.height-Screen.height*0.165f*uiScale, Screen.height*0.05f*uiScale, Screen.height*0.1f*uiScale ), string.Empty, GUIBombSelect_minimize)) {
				audio.PlayOneShot(gui_click,PlayerPrefs.GetFloat("SFX_Volume",1));
				show_bombs = false;
			}
		}

		// Sits at the plate's left edge, so the same spot opens the panel and, while the panel is
		// shown, closes it with a toggle.
		if (GUI.Button (new Rect ( Screen.height*0.161f*uiScale, Screen.height-Screen.height*0.165f*uiScale, Screen.height*0.05f*uiScale, Screen.height*0.1f*uiScale ), new GUIContent(string.Empty, "Select Bomb Type ("+input_manager.bombSelMenu+")"), HUDBombSelectButton )) {
			show_bombs = !show_bombs;
			audio.PlayOneShot(gui_click,PlayerPrefs.GetFloat("SFX_Volume",1));
		}

		// The style shows the current magnet state. A click applies the opposite state to every
		// object tagged "Tool" whose name matches the magnet clone name, then flips
		// magnets_active. The flag flips even when no magnets were found.
		if (!magnets_active) {
			if (GUI.Button( new Rect ( Screen.height*0.28f*uiScale, Screen.height-Screen.height*0.06f*uiScale, Screen.height*0.03f*uiScale, Screen.height*0.07f*uiScale ), new GUIContent(string.Empty, "Toggle All Magnets ("+input_manager.magnetToggle+")"), HUDMagnetToggle )) {
				audio.PlayOneShot(gui_click,PlayerPrefs.GetFloat("SFX_Volume",1));
				GameObject[] tools = GameObject.FindGameObjectsWithTag("Tool");
				for (int i = 0; i < tools.Length; i++)
					if (tools[i].name == "magnet_prefab(Clone)")
						(tools[i].GetComponent(typeof(Magnet)) as Magnet).Activate();
				magnets_active = true;
			}
		} else {
			// The same search as above, calling Deactivate instead of Activate.
			if (GUI.Button( new Rect ( Screen.height*0.28f*uiScale, Screen.height-Screen.height*0.06f*uiScale, Screen.height*0.03f*uiScale, Screen.height*0.07f*uiScale ), new GUIContent(string.Empty, "Toggle All Magnets ("+input_manager.magnetToggle+")"), HUDMagnetDown )) {
				audio.PlayOneShot(gui_click,PlayerPrefs.GetFloat("SFX_Volume",1));
				GameObject[] tools = GameObject.FindGameObjectsWithTag("Tool");
				for (int i = 0; i < tools.Length; i++)
					if (tools[i].name == "magnet_prefab(Clone)")
						(tools[i].GetComponent(typeof(Magnet)) as Magnet).Deactivate();
				magnets_active = false;
			}
		}

		// Holding either modifier refunds and deregisters every bomb. A plain click deletes every
		// object tagged "Tool" through the rotation_selection component on this object. The key
		// label computed earlier names the modifier in the tooltip.
		if (GUI.Button(new Rect (Screen.height*0.33f*uiScale, Screen.height-Screen.height*0.06f*uiScale, Screen.height*0.03f*uiScale, Screen.height*0.07f*uiScale), new GUIContent(string.Empty, "Clear Tools (" + input_manager.toolReset+")" + "\n" + key + ": Clear Bombs"), HUDClearAll)) {
			// Input.GetKey checks the keys at the moment the click is handled, so the modifier
			// must be held while clicking.
			if (Input.GetKey(input_manager.modifier) || Input.GetKey(input_manager.alt_mod)) {
				audio.PlayOneShot(delete_sound,PlayerPrefs.GetFloat("SFX_Volume",1));
				// Each bomb is refunded before it is deregistered, so the refund still sees the
				// bomb while it is registered.
				GameObject[] bombList = bombs;
				for (int i = 0; i < bombList.Length; i++) {
					RefundBomb(bombList[i]);
					DeregisterBomb(bombList[i]);
				}
			} else {
				audio.PlayOneShot(gui_click,PlayerPrefs.GetFloat("SFX_Volume",1));
				// Both sounds play at once, while the modifier path plays only the delete sound.
				audio.PlayOneShot(delete_sound,PlayerPrefs.GetFloat("SFX_Volume",1));
				GameObject[] tools = GameObject.FindGameObjectsWithTag("Tool");
				for (int i = 0; i < tools.Length; i++)
					(GetComponent(typeof(rotation_selection)) as rotation_selection).Delete(tools[i]);
			}
		}

		// Hints are bought once per level, under a PlayerPrefs key built from the level name plus
		// "hints_purchased". Until then a click can only open the purchase dialog. After purchase
		// the button switches the hint objects on and off.
		if (!hints_active) {
			if (GUI.Button( new Rect ( Screen.height*0.23f*uiScale, Screen.height-Screen.height*0.06f*uiScale, Screen.height*0.03f*uiScale, Screen.height*0.07f*uiScale ), new GUIContent(string.Empty, "Buy/Toggle Hints ("+input_manager.hintHotkey+")"), HUDLightsToggle )) {
				audio.PlayOneShot(gui_click,PlayerPrefs.GetFloat("SFX_Volume",1));
				if (PlayerPrefs.GetInt(Application.loadedLevelName + "hints_purchased", 0) == 0) {
					// The player needs at least the level's hint cost in saved money. Otherwise
					// only the invalid sound plays and nothing else changes.
					if (PlayerPrefs.GetInt("money", 0) >= level_properties.hint_cost) {
						string[] temp = ",".Split(new char[]{','});
						object[] parameters = new object[]{"BuyHints", temp};
						// The dialog reads title, body text and cost from dialogInfo. The
						// coroutine gets the "BuyHints" action name together with its argument
						// array.
						dialogInfo = new string[]{"Hints", "Reveal helpful clues across this cave to assist in reaching those hard to get ores.", string.Empty + level_properties.hint_cost};
						dialogActive = true;
						StartCoroutine("WaitForConfirmation", parameters);
						// Scrolling stops and Time.timeScale drops to 0, which freezes physics and
						// scaled time while the confirmation is open. gameState is set to 4
						// alongside this.
						camera_controller.can_scroll = false;
						Time.timeScale = 0;
						gameState = 4;
					} else {
						audio.PlayOneShot(invalidSound,PlayerPrefs.GetFloat("SFX_Volume",1));
					}
				} else {
					// hints_active becomes true only if at least one listed trigger is non-null.
					// With an empty or all-null list the button stays in its off state.
					foreach (GameObject trigger in level_properties.trigger_hints) {
						if (trigger != null) {
							trigger.SetActive(true);
							hints_active = true;
						}
					}
				}
			}
		} else {
			if (GUI.Button( new Rect ( Screen.height*0.23f*uiScale, Screen.height-Screen.height*0.06f*uiScale, Screen.height*0.03f*uiScale, Screen.height*0.07f*uiScale ), new GUIContent(string.Empty, "Buy/Toggle Hints ("+input_manager.hintHotkey+")"), HUDLightsDown )) {
				audio.PlayOneShot(gui_click,PlayerPrefs.GetFloat("SFX_Volume",1));
				// Switching off finds hints by the "Hint" tag rather than the level's trigger
				// list. FindGameObjectsWithTag returns only active objects, so exactly the visible
				// hints are turned off.
				GameObject[] hints = GameObject.FindGameObjectsWithTag("Hint");
				foreach (GameObject hint in hints) {
					if (hint != null)
						hint.SetActive(false);
				}
				hints_active = false;
			}
		}

		if (GUI.Button( new Rect ( Screen.height*0.045f*uiScale, Screen.height-Screen.height*0.04f*uiScale, Screen.height*0.03f*uiScale, Screen.height*0.03f*uiScale ), new GUIContent(string.Empty, "Decrease Bomb Fuse Time"), HUDFuseDown )) {
			audio.PlayOneShot(gui_click,PlayerPrefs.GetFloat("SFX_Volume",1));
			// The check comes before the step, so 0.5 goes to 0 and the value stops there. Each
			// change is sent to the dispenser at once.
			if (fuse_time > 0) {
				fuse_time -= 0.5f;
				dispenser.SetFuse(fuse_time);
			}
		}
				
		if (GUI.Button( new Rect ( Screen.height*0.148f*uiScale, Screen.height-Screen.height*0.04f*uiScale, Screen.height*0.03f*uiScale, Screen.height*0.03f*uiScale ), new GUIContent(string.Empty, "Increase Bomb Fuse Time"), HUDFuseUp )) {
			audio.PlayOneShot(gui_click,PlayerPrefs.GetFloat("SFX_Volume",1));
			// The ceiling works the same way: 24.5 rises to 25, and then no further.
			if (fuse_time < 25) {
				fuse_time += 0.5f;
				dispenser.SetFuse(fuse_time);
			}
		}

		if (GUI.Button( new Rect ( Screen.height*0.045f*uiScale, Screen.height-Screen.height*0.22f*uiScale, Screen.height*0.03f*uiScale, Screen.height*0.03f*uiScale ), new GUIContent(string.Empty, "Decrease Bombs Chain Length"), HUDFuseDown )) {
			audio.PlayOneShot(gui_click,PlayerPrefs.GetFloat("SFX_Volume",1));
			// The chain length is changed directly on the dispenser and kept between 0 and 9
			// inclusive. Unlike the fuse, no setter is called.
			if (dispenser.bomb_chain > 0)
				dispenser.bomb_chain--;
		}
				
		if (GUI.Button( new Rect ( Screen.height*0.148f*uiScale, Screen.height-Screen.height*0.22f*uiScale, Screen.height*0.03f*uiScale, Screen.height*0.03f*uiScale ), new GUIContent(string.Empty, "Increase Bombs Chain Length"), HUDFuseUp )) {
			audio.PlayOneShot(gui_click,PlayerPrefs.GetFloat("SFX_Volume",1));
			if (dispenser.bomb_chain < 9)
				dispenser.bomb_chain++;
		}

		// The score box is drawn with last frame's scoreString. The hover area tested next is
		// wider and taller (0.2 by 0.1) than the box (0.15 by 0.07), so the expanded panel covers
		// it.
		GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.075f*uiScale, Screen.height-Screen.height*0.07f*uiScale, Screen.height*0.15f*uiScale, Screen.height*0.07f*uiScale), scoreString, HUDScore);
		if (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.1f*uiScale, Screen.height*0.2f*uiScale, Screen.height*0.1f*uiScale).Contains(Event.current.mousePosition)) {
			// Clearing scoreString hides the score text from the next frame while the expanded XP
			// panel is shown.
			scoreString = string.Empty;
			// The XP bar has three layers: a grey background, then an orange bar for this round's
			// gain, then a white bar for banked xp. Later boxes draw on top of earlier ones.
			GUI.color = new Color(0.5f, 0.5f, 0.5f, 0.4f);
			GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.05f*uiScale, Screen.height*0.2f*uiScale, Screen.height*0.05f*uiScale), string.Empty, HUDxp);
			GUI.color = Color.white;
			GUI.color = new Color(0.867f, 0.529f, 0.247f, 1.0f);
			// When banked plus round xp passes the next rank threshold, the orange bar is drawn
			// full width. Ranks[rank+1] must exist, so the rank must be below the last entry.
			if (scoreBoard.xp + scoreBoard.round_xp > game_properties.Ranks[scoreBoard.rank+1])
				GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.05f*uiScale, Screen.height*0.2f*uiScale, Screen.height*0.05f*uiScale), string.Empty, HUDxp);
			else if (replay_offset < scoreBoard.xp + scoreBoard.round_xp - game_properties.Ranks[scoreBoard.rank])
				GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.05f*uiScale, Screen.height*0.2f*uiScale*((XPslider-replay_offset-game_properties.Ranks[scoreBoard.rank])/(game_properties.Ranks[scoreBoard.rank+1] * 1.0f - game_properties.Ranks[scoreBoard.rank])), Screen.height*0.05f*uiScale), string.Empty, HUDxp);
			GUI.color = Color.white;
			// Multiplying by 1.0f makes the division floating-point. With Ranks[rank]=100,
			// Ranks[rank+1]=300 and xp=150, the white bar is 0.2*(50/200) = 0.05 of the scaled
			// height wide.
			GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.05f*uiScale, Screen.height*0.2f*uiScale*((scoreBoard.xp-game_properties.Ranks[scoreBoard.rank])/(game_properties.Ranks[scoreBoard.rank+1] * 1.0f - game_properties.Ranks[scoreBoard.rank])), Screen.height*0.05f*uiScale), string.Empty, HUDxp);
			// The high score is stored at ten times the dollar value shown, so 1234 displays as
			// $123.4.
			GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.1f*uiScale, Screen.height*0.2f*uiScale, Screen.height*0.025f*uiScale), "(Previous Best: $"+ (scoreBoard.highScore * 0.1f)  + ")", HUDScore2);
			GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.07f*uiScale, Screen.height*0.2f*uiScale, Screen.height*0.025f*uiScale), "This Round: $"+ scoreBoard.round_money, HUDScore2);
			// The percentage counts the banked xp plus only the round's xp beyond the replay
			// offset, as that is all a replay adds to the saved xp.
			GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.05f*uiScale, Screen.height*0.2f*uiScale, Screen.height*0.05f*uiScale), Mathf.Round(100*((scoreBoard.xp + (scoreBoard.round_xp > replay_offset ? scoreBoard.round_xp - replay_offset : 0)-game_properties.Ranks[scoreBoard.rank])/(game_properties.Ranks[scoreBoard.rank+1] * 1.0f - game_properties.Ranks[scoreBoard.rank]))) + "%", HUDxp2);
			// The current rank is shown left of the bar and the next rank to its right.
			GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.15f*uiScale, Screen.height-Screen.height*0.05f*uiScale, Screen.height*0.05f*uiScale, Screen.height*0.05f*uiScale), string.Empty+scoreBoard.rank, HUDxp3);
			GUI.Box (new Rect (Screen.width*0.825f+Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.05f*uiScale, Screen.height*0.05f*uiScale, Screen.height*0.05f*uiScale), string.Empty+(scoreBoard.rank + 1), HUDxp3);
		} else {
			// Outside the hover area the score text comes back and the same three layers draw as a
			// thin bar, 0.01 high.
			scoreString = "SCORE: " + scoreBoard.score;
			GUI.color = new Color(0.5f, 0.5f, 0.5f, 0.4f);
			GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.01f*uiScale, Screen.height*0.2f*uiScale, Screen.height*0.01f*uiScale), string.Empty, HUDxp);
			GUI.color = Color.white;
			GUI.color = new Color(0.867f, 0.529f, 0.247f, 1.0f);
			if (scoreBoard.xp + scoreBoard.round_xp > game_properties.Ranks[scoreBoard.rank+1])
				GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.01f*uiScale, Screen.height*0.2f*uiScale, Screen.height*0.01f*uiScale), string.Empty, HUDxp);
			else if (replay_offset < scoreBoard.xp + scoreBoard.round_xp - game_properties.Ranks[scoreBoard.rank])
				GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.01f*uiScale, Screen.height*0.2f*uiScale*((XPslider-replay_offset-game_properties.Ranks[scoreBoard.rank])/(game_properties.Ranks[scoreBoard.rank+1] * 1.0f - game_properties.Ranks[scoreBoard.rank])), Screen.height*0.01f*uiScale), string.Empty, HUDxp);
			GUI.color = Color.white;
			GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.01f*uiScale, Screen.height*0.2f*uiScale*((scoreBoard.xp-game_properties.Ranks[scoreBoard.rank])/(game_properties.Ranks[scoreBoard.rank+1] * 1.0f - game_properties.Ranks[scoreBoard.rank])), Screen.height*0.01f*uiScale), string.Empty, HUDxp);
			GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.1f*uiScale, Screen.height*0.2f*uiScale, Screen.height*0.07f*uiScale), moneyString, HUDScore2);
			// The font size is written into the shared style and stays set for later draws,
			// including the hover branch on later frames. The locked banner sets it to another
			// size.
			HUDxp3.fontSize = (int)(Screen.height*0.02f*uiScale);
			GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.1f*uiScale, Screen.height-Screen.height*0.01f*uiScale, Screen.height*0.2f*uiScale, Screen.height*0.01f*uiScale), string.Empty, HUDxp2);
			GUI.Box (new Rect (Screen.width*0.825f-Screen.height*0.14f*uiScale, Screen.height-Screen.height*0.015f*uiScale, Screen.height*0.05f*uiScale, Screen.height*0.01f*uiScale), string.Empty+scoreBoard.rank, HUDxp3);
			GUI.Box (new Rect (Screen.width*0.825f+Screen.height*0.09f*uiScale, Screen.height-Screen.height*0.015f*uiScale, Screen.height*0.05f*uiScale, Screen.height*0.01f*uiScale), string.Empty+(scoreBoard.rank + 1), HUDxp3);
		}

		// The cash-change popup is drawn over the HUD only while its flag is set.
		if (cashChangeActive) DrawCashChange();
		
		 //DRAW TOOLTIPS
		if (Event.current.type == EventType.Repaint) {
			// Leaving a tooltip stops the fade and sets tooltipStep to 0 at once. Entering a new
			// one restarts the coroutine from the start, so moving straight between two controls
			// fades the new text in again.
			if (GUI.tooltip != lastTooltip) {
				if (lastTooltip != string.Empty) {
					StopCoroutine("ToolTipAnimation");
					tooltipStep = 0;
				}
				if (GUI.tooltip != string.Empty) {
					StopCoroutine("ToolTipAnimation");
					StartCoroutine("ToolTipAnimation");
				}
				lastTooltip = GUI.tooltip;
			}
		}
		
		// The banner is centred at the top of the screen, 0.4 wide. A background box is drawn
		// first, and the text box with the same rect is layered over it.
		if (toolsLocked) {
			HUDxp3.fontSize = (int)(Screen.height*0.04f*uiScale);
			GUI.Box (new Rect (Screen.width*0.5f-Screen.height*0.2f*uiScale, 0, Screen.height*0.4f*uiScale, Screen.height*0.05f*uiScale), string.Empty, GUIBombSelect_text);
			GUI.Box (new Rect (Screen.width*0.5f-Screen.height*0.2f*uiScale, 0, Screen.height*0.4f*uiScale, Screen.height*0.05f*uiScale), "TOOLS LOCKED", HUDxp3);
		}

		// The tooltip draws at the end, above the rest of the HUD, with tooltipStep as its alpha.
		// Alpha is then set back to 1 so later GUI drawing is not faded.
		Color color_tooltip = GUI.color;
		color_tooltip.a = tooltipStep;
		GUI.color = color_tooltip;
		GUI.Box ( new Rect (Screen.height*0.23f*uiScale, Screen.height-Screen.height*0.12f*uiScale, Screen.height*0.225f*uiScale, Screen.height*0.06f*uiScale ), GUI.tooltip, GUIBombSelect_text);
		Color color_reset = GUI.color;
		color_reset.a = 1;
		GUI.color = color_reset;
	}
}
