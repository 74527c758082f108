/*
 * Draws the in-game IMGUI overlays: a fading popup, the upgrade purchase dialog, the fail screen,
 * a rising cash-change label and a confirm-to-wipe-saves box. It also runs the coroutines that
 * time and animate them. The Draw methods make GUI calls, so they only work inside an IMGUI pass,
 * and they read state that the coroutines change: popupTimer, fade, cashChangeStep and
 * tooltipStep. For a purchase, WaitForConfirmation polls purchaseConfirmed each frame and then
 * starts a buy method by name. The buy methods take the cost from the "money" PlayerPrefs key,
 * update upgradeList or level state, and call Refresh.
 */
using UnityEngine;
using UnityScript.Lang;

public partial class Game_Manager : MonoBehaviour
{
	public virtual void DrawPopups()
	{
		// While popupTimer is positive, fade eases toward 1. For example, from -1 it goes -0.7,
		// -0.445, -0.228, -0.044, 0.112, and the label is drawn at that alpha.
		if (popupTimer <= 0)
		{
			if (fade > 0)
			{
				// After the timer runs out, fade shrinks by 8% each call. From 1 it falls below
				// 0.05 after 36 calls, and is then set to -1 so the fade > 0 check stops drawing
				// the label.
				fade = 0.92f * fade;
				Color popupColor = GUI.color;
				popupColor.a = fade;
				GUI.color = popupColor;
				GUI.Label(new Rect(Screen.width * 0.32f, Screen.height * 0.2f, Screen.width * 0.4f, Screen.height * 0.05f), popupMessage, GUIPopup);
				if (!(fade >= 0.05))
				{
					fade = -1f;
				}
			}
		}
		else
		{
			fade = 0.15f + 0.85f * fade;
			Color popupColor = GUI.color;
			popupColor.a = fade;
			GUI.color = popupColor;
			GUI.Label(new Rect(Screen.width * 0.32f, Screen.height * 0.2f, Screen.width * 0.4f, Screen.height * 0.05f), popupMessage, GUIPopup);
		}
		// GUI.color is shared IMGUI state, so alpha is restored to 1 here or every later control
		// this frame would draw faded.
		Color color = GUI.color;
		color.a = 1f;
		GUI.color = color;
	}

	public virtual bool DrawDialogBox()
	{
		if (dialogActive)
		{
			// Everything is sized from screen height times uiScale, so the dialog keeps its
			// proportions on any screen width and stays centred horizontally.
			float baseSize = Screen.height * 0.02f;
			GUIDialog_description.fontSize = (int)(baseSize * uiScale);
			GUIDialog_price.fontSize = (int)(baseSize * uiScale);
			GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.4f * uiScale, Screen.height * 0.5f - Screen.height * 0.2f * uiScale, Screen.height * 0.8f * uiScale, Screen.height * 0.4f * uiScale), string.Empty, GUIDialog_plate);
			// dialogInfo is read as [0] title, [1] description, [2] price, and the price must
			// parse as an integer for the balance line below.
			GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.35f * uiScale, Screen.height * 0.5f - Screen.height * 0.11f * uiScale, Screen.height * 0.7f * uiScale, Screen.height * 0.15f * uiScale), "Are you sure you want to purchase the upgrade below for <color=green>$" + dialogInfo[2] + "</color>?\n\n<i><b><color=orange>" + dialogInfo[0] + "</color></b></i> - " + dialogInfo[1], GUIDialog_description);
			// Shows the balance after purchase. For example, money 500 and price "120" display
			// "$500 - $120 = $380".
			GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.35f * uiScale, Screen.height * 0.5f + Screen.height * 0.05f * uiScale, Screen.height * 0.7f * uiScale, Screen.height * 0.05f * uiScale), "<color=green>$" + PlayerPrefs.GetInt("money", 0) + "</color> - <color=red>$" + dialogInfo[2] + "</color> = $" + (PlayerPrefs.GetInt("money", 0) - UnityBuiltins.parseInt(dialogInfo[2])), GUIDialog_price);
			// Returns true only in the frame the confirm button is clicked. Cancel and idle frames
			// return false.
			if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.35f * uiScale, Screen.height * 0.5f + Screen.height * 0.11f * uiScale, Screen.height * 0.3f * uiScale, Screen.height * 0.07f * uiScale), string.Empty, GUIDialog_cancel))
			{
				dialogActive = false;
				audio.Stop();
				audio.loop = false;
				audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
				// Only the cancel path stops the pending WaitForConfirmation, so its queued buy
				// method never starts.
				StopCoroutine("WaitForConfirmation");
				// When the dialog is for "Hints", scrolling, game speed and gameState 1 are
				// restored here; other purchases start UpgradeAnimation instead.
				if (dialogInfo[0] != "Hints")
				{
					StartCoroutine("UpgradeAnimation");
				}
				else
				{
					camera_controller.can_scroll = true;
					Time.timeScale = gameSpeed;
					gameState = 1;
				}
				return false;
			}
			if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.05f * uiScale, Screen.height * 0.5f + Screen.height * 0.11f * uiScale, Screen.height * 0.3f * uiScale, Screen.height * 0.07f * uiScale), string.Empty, GUIDialog_confirm))
			{
				dialogActive = false;
				audio.Stop();
				audio.loop = false;
				audio.PlayOneShot(gui_click, PlayerPrefs.GetFloat("SFX_Volume", 1f));
				if (dialogInfo[0] != "Hints")
				{
					StartCoroutine("UpgradeAnimation");
				}
				else
				{
					camera_controller.can_scroll = true;
					Time.timeScale = gameSpeed;
					gameState = 1;
				}
				return true;
			}
		}
		return false;
	}

	public virtual void DrawFailScreen()
	{
		float baseSize = Screen.height * 0.04f;
		GUIFail_title.fontSize = (int)(baseSize * 1.5f);
		GUIFail_text.fontSize = (int)baseSize;
		// Every element is shifted up by fail_drop_down, so changing that value moves the whole
		// panel as one piece.
		GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.4f, Screen.height * 0.2f - fail_drop_down, Screen.height * 0.8f, Screen.height * 0.5f), string.Empty, GUIFail_plate);
		// Left to right the buttons are quit, level select and restart. Restart reloads the
		// current level by its build index.
		if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.13f, Screen.height * 0.6f - fail_drop_down, Screen.height * 0.23f, Screen.height * 0.08f), string.Empty, GUIFail_restart))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.35f, Screen.height * 0.6f - fail_drop_down, Screen.height * 0.23f, Screen.height * 0.08f), string.Empty, GUIFail_quit))
		{
			Application.LoadLevel("main_menu");
		}
		if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.11f, Screen.height * 0.6f - fail_drop_down, Screen.height * 0.23f, Screen.height * 0.08f), string.Empty, GUIFail_select))
		{
			Application.LoadLevel("level_select");
		}
		GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.35f, Screen.height * 0.37f - fail_drop_down, Screen.height * 0.7f, Screen.height * 0.05f), string.Empty + Application.loadedLevelName, GUIFail_title);
		GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.35f, Screen.height * 0.47f - fail_drop_down, Screen.height * 0.7f, Screen.height * 0.05f), " All ore veins have left the cave.", GUIFail_text);
	}

	public virtual System.Collections.IEnumerator WaitForConfirmation(object[] @params)
	{
		string buyFunction = @params[0] as string;
		string[] args = @params[1] as string[];
		if (buyFunction == "BuyHints")
		{
			audio.PlayOneShot(confirm_purchase_sound, PlayerPrefs.GetFloat("SFX_Volume", 1f));
		}
		while (!purchaseConfirmed)
		{
			yield return null;
		}
		// StartCoroutine by name passes args as the single argument, which matches the string[]
		// parameter of the bomb buy methods.
		StartCoroutine(buyFunction, args);
	}

	public virtual void BuyBombType(string[] type)
	{
		// type[0] is the bomb type index. Its cost comes out of the saved money, and status 1 is
		// set before UpdateStatus recomputes the list.
		PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) - upgradeList.getBombType(UnityBuiltins.parseInt(type[0])).cost);
		upgradeList.getBombType(UnityBuiltins.parseInt(type[0])).status = 1;
		upgradeList.UpdateStatus();
		Refresh();
	}

	public virtual void BuyBombUpgrade(string[] type)
	{
		// type[0] is the bomb type, type[1] the upgrade to buy, and type[2] the active slot it
		// goes into.
		PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) - upgradeList.getBombUpgrade(UnityBuiltins.parseInt(type[0]), UnityBuiltins.parseInt(type[1])).cost);
		// The upgrade leaving the slot goes back to status 1 and its per-spawn cost comes off the
		// type's cost before the bought one is marked 2 and placed into the slot.
		upgradeList.bombTypes[UnityBuiltins.parseInt(type[0])].activeUpgrades[UnityBuiltins.parseInt(type[2])].status = 1;
		upgradeList.bombTypes[UnityBuiltins.parseInt(type[0])].perSpawnCost = upgradeList.bombTypes[UnityBuiltins.parseInt(type[0])].perSpawnCost - upgradeList.bombTypes[UnityBuiltins.parseInt(type[0])].activeUpgrades[UnityBuiltins.parseInt(type[2])].perSpawnCost;
		upgradeList.getBombUpgrade(UnityBuiltins.parseInt(type[0]), UnityBuiltins.parseInt(type[1])).status = 2;
		upgradeList.bombTypes[UnityBuiltins.parseInt(type[0])].activeUpgrades[UnityBuiltins.parseInt(type[2])] = upgradeList.bomb_upgrades[UnityBuiltins.parseInt(type[0])][UnityBuiltins.parseInt(type[1])];
		// The upgrade's perSpawnCost is added to the type's cost.
		upgradeList.bombTypes[UnityBuiltins.parseInt(type[0])].perSpawnCost = upgradeList.bombTypes[UnityBuiltins.parseInt(type[0])].perSpawnCost + upgradeList.bomb_upgrades[UnityBuiltins.parseInt(type[0])][UnityBuiltins.parseInt(type[1])].perSpawnCost;
		// The per-spawn cost is swapped, not added to. For example, a type cost of 10 with a slot
		// upgrade of 3 replaced by one of 5 becomes 10 - 3 + 5 = 12.
		audio.PlayOneShot(upgradeSound, PlayerPrefs.GetFloat("SFX_Volume", 1f));
		// Resetting expandedType and editingSlot to -1 closes the upgrade selection state after
		// the purchase.
		expandedType = -1;
		editingSlot = -1;
		upgradeList.UpdateStatus();
		Refresh();
	}

	public virtual void BuyHints()
	{
		PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) - level_properties.hint_cost);
		// The key is per level, so the purchase is saved under this level's name.
		PlayerPrefs.SetInt(Application.loadedLevelName + "hints_purchased", 1);
		GameObject[] hints = level_properties.trigger_hints;
		// Null entries are skipped, and hints_active is set only if at least one hint object
		// exists.
		for (int i = 0; i < hints.Length; i++)
		{
			if (!(hints[i] == null))
			{
				hints[i].SetActive(true);
				hints_active = true;
			}
		}
		camera_controller.can_scroll = true;
		Time.timeScale = gameSpeed;
		gameState = 1;
		Refresh();
	}

	public virtual System.Collections.IEnumerator PopupTimer()
	{
		while (popupTimer > 0)
		{
			// Dividing by timeScale turns scaled frame time back into roughly real time. At
			// timeScale 2 a 0.032 s delta counts as 0.016 s, so game speed does not change how
			// long a popup lasts.
			popupTimer -= Time.deltaTime / Time.timeScale;
			yield return null;
		}
	}

	public virtual void Refresh()
	{
		scoreBoard.Refresh();
		UpdateMoneyHud();
	}

	public virtual System.Collections.IEnumerator AddDev()
	{
		string[] pwString = new string[6] { "d", "e", "v", "k", "e", "y" };
		// Skips the frame the coroutine was started in, so no input from that frame is read.
		yield return null;
		int i = 0;
		while (i < pwString.Length)
		{
			// Only key presses are checked. The right next key advances i. Any other key sets i to
			// the length, which ends the loop without enabling dev mode, because the enable step
			// sits only in the matching branch.
			if (Input.anyKeyDown)
			{
				if (Input.GetKeyDown(pwString[i]))
				{
					i++;
					if (i == pwString.Length)
					{
						devEnabled = true;
						PlayerPrefs.SetInt("devMode", 1);
						Dev_tex = Check_yes;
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

	public virtual System.Collections.IEnumerator CashChangeAnimation(int value)
	{
		if (value != 0)
		{
			cashChangeAmount = value;
			// The sign is built by hand. For example, -50 gives "-$50" and 75 gives "+$75".
			cashChangeString = ((value <= 0) ? ("-$" + value * -1) : ("+$" + value));
			cashChangeStep = 0f;
			cashChangeActive = true;
			float lastFrameTime = Time.realtimeSinceStartup;
			yield return null;
			float v = 0f;
			while (cashChangeStep < 1.0)
			{
				if (!(Time.realtimeSinceStartup <= lastFrameTime))
				{
					// The target is 1.2, beyond the loop bound of 1.0, so the step reaches 1 in
					// finite time instead of creeping toward it. Real-time deltas keep the
					// animation independent of timeScale, and frames where no real time has passed
					// are skipped.
					cashChangeStep = Mathf.SmoothDamp(cashChangeStep, 1.2f, ref v, 0.8f, float.PositiveInfinity, Time.realtimeSinceStartup - lastFrameTime);
					lastFrameTime = Time.realtimeSinceStartup;
				}
				yield return null;
			}
			// Clearing the flag and step lets DrawCashChange's caller stop drawing, and the next
			// change starts from 0.
			cashChangeActive = false;
			cashChangeStep = 0f;
		}
	}

	public virtual void DrawCashChange()
	{
		cashStyle.fontSize = (int)(Screen.height * 0.04f * 0.6f * uiScale);
		if (cashChangeAmount > 0)
		{
			GUI.color = Color.green;
		}
		else
		{
			GUI.color = Color.red;
		}
		// As the step goes from 0 to 1, the label fades out and moves up by 5% of screen height.
		float alpha = 1f - cashChangeStep;
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;
		GUI.Box(new Rect(Screen.width * 0.825f - Screen.height * 0.1f * uiScale, Screen.height - Screen.height * 0.15f * uiScale - Screen.height * 0.05f * cashChangeStep, Screen.height * 0.2f * uiScale, Screen.height * 0.07f * uiScale), cashChangeString, cashStyle);
		// Resetting GUI.color keeps the tint and alpha from spreading to later controls.
		GUI.color = Color.white;
	}

	public virtual System.Collections.IEnumerator ToolTipAnimation()
	{
		tooltipStep = 0f;
		// WaitForSeconds uses scaled time, so this half-second delay stretches or shrinks with
		// timeScale. The animation after it uses real time with a faster 0.1 smooth time.
		yield return new WaitForSeconds(0.5f);
		float lastFrameTime = Time.realtimeSinceStartup;
		yield return null;
		float v = 0f;
		while (tooltipStep < 1.0)
		{
			if (!(Time.realtimeSinceStartup <= lastFrameTime))
			{
				tooltipStep = Mathf.SmoothDamp(tooltipStep, 1.2f, ref v, 0.1f, float.PositiveInfinity, Time.realtimeSinceStartup - lastFrameTime);
				lastFrameTime = Time.realtimeSinceStartup;
			}
			yield return null;
		}
	}

	public virtual void DrawConfirm(int windowID)
	{
		// Sizes come from uiScaleSize[currentScale], not uiScale, so this box follows the
		// currently selected scale option.
		float scale = uiScaleSize[currentScale];
		float baseSize = Screen.height * 0.02f * scale;
		ConfirmText.fontSize = (int)(1.5f * baseSize);
		ConfirmText.padding.top = (int)baseSize;
		ConfirmText.padding.left = (int)(baseSize * 1.25f);
		ConfirmText.padding.right = (int)(baseSize * 0.5f);
		GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.4f * scale, Screen.height * 0.5f - Screen.height * 0.2f * scale, Screen.height * 0.8f * scale, Screen.height * 0.4f * scale), string.Empty, ConfirmDialog);
		GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.35f * scale, Screen.height * 0.5f - Screen.height * 0.11f * scale, Screen.height * 0.7f * scale, Screen.height * 0.2f * scale), "Warning, this will clear all saved data and progress, you will not be able to revert this decision. Are you sure you want to continue?", ConfirmText);
		if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.35f * scale, Screen.height * 0.5f + Screen.height * 0.11f * scale, Screen.height * 0.3f * scale, Screen.height * 0.07f * scale), string.Empty, ConfirmNo))
		{
			showConfirmDialog = false;
		}
		if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.05f * scale, Screen.height * 0.5f + Screen.height * 0.11f * scale, Screen.height * 0.3f * scale, Screen.height * 0.07f * scale), string.Empty, ConfirmYes))
		{
			// DeleteAll removes every PlayerPrefs key for the game, including money, devMode,
			// SFX_Volume and the per-level hint flags read elsewhere.
			PlayerPrefs.DeleteAll();
			showConfirmDialog = false;
		}
	}
}
