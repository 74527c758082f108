/*
 * Handles the game manager's menus: a resolution picker, a coroutine that saves changed audio and
 * scroll settings, the rank-up screen, the bomb shop's click and hover handlers, key binding, and
 * mouse-wheel scrolling of a menu. The shop handlers read and change entries of upgradeList, whose
 * status codes drive both the hover text and what a click does. Status -1 shows the rank needed, 0
 * shows a price, a click on 1 equips and a click on 2 removes. Purchases are not made here: an
 * affordable click fills dialogInfo, sets dialogActive and starts WaitForConfirmation by name with
 * a purchase name and index strings. BindKey writes bindings to PlayerPrefs under the names
 * UpdateKeys reads back, and PullUp and MouseScroll share the scroll field, with PullUp restarting
 * the wheel loop once its eased return ends.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;

public partial class Game_Manager : MonoBehaviour
{
	/// <summary>
	/// Window callback for one resolution choice. The window id r is also the index into
	/// Screen.resolutions, so each window must be created with the id of its resolution. Clicking
	/// the empty-labelled button applies that resolution, records its "WxH" text and closes the
	/// list.
	/// </summary>
	public virtual void  resWindow( int r)
	{
		GUI.BringWindowToFront(r);
		GUI.depth = 0;
		// Width is 0.3 × Screen.height / aspect, so a smaller aspect, which a wider screen gives,
		// makes a wider button.
		if (GUI.Button(new Rect(0, 0, Screen.height / aspect * 0.3f, Screen.height * 0.15f), string.Empty, this.FancyFont))
		{
			resolution = string.Empty + Screen.resolutions[r].width + "x" + Screen.resolutions[r].height;
			Screen.SetResolution(Screen.resolutions[r].width, Screen.resolutions[r].height, fullScreen);
			// aspect works out to 2 / (width/height + 1); e.g. 1920x1080 gives 2 / 2.78 ≈ 0.72.
			// parseFloat makes the division floating point, since int division would give
			// 1920/1080 = 1.
			aspect = 2 / (Screen.width / UnityScript.Lang.UnityBuiltins.parseFloat(Screen.height) - 1 + 2);
			showResList = false;
		}
	}
	
	/// <summary>
	/// Backdrop window sent behind the resolution windows; a click that misses them lands on its
	/// full-screen button and closes the list without changing resolution.
	/// </summary>
	public virtual void  unlockRes( int windowID)
	{
		GUI.BringWindowToBack(windowID);
		if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, this.FancyFont))
		{
			showResList = false;
		}
	}
	
	/// <summary>
	/// Runs forever. Every sixth frame it compares the live settings with the saved ones, and only
	/// on a difference saves the new value and pushes it to the camera controller, the jukebox or
	/// this object's audio source.
	/// </summary>
	public virtual System.Collections.IEnumerator AutoUpdate()
	{
		while (true)
		{
			if (ScrollSpeed != PlayerPrefs.GetFloat("scroll_speed", 1))
			{
				PlayerPrefs.SetFloat("scroll_speed", ScrollSpeed);
				camera_controller.scrollMultiplier = ScrollSpeed;
			}
			// Volumes are scaled by 0.01 before saving, so M_Vol 50 is saved as 0.5. The default
			// of 1 means a missing key compares as full volume.
			if (M_Vol * 0.01f != PlayerPrefs.GetFloat("Music_Volume", 1))
			{
				PlayerPrefs.SetFloat("Music_Volume", M_Vol * 0.01f);
				// UpdateVolume is called only after the new value has been saved.
				jukebox.UpdateVolume();
			}
			if (SFX_Vol * 0.01f != PlayerPrefs.GetFloat("SFX_Volume", 1))
			{
				PlayerPrefs.SetFloat("SFX_Volume", SFX_Vol * 0.01f);
				this.audio.volume = SFX_Vol * 0.01f;
			}
			// Six yields space the checks six frames apart, so a slider change is saved within six
			// frames rather than every frame.
			yield return null;
			yield return null;
			yield return null;
			yield return null;
			yield return null;
			yield return null;
		}
	}
	
	/// <summary>
	/// Draws the rank-up panel. Sizes are fractions of Screen.height and x is measured from the
	/// screen centre, so the layout keeps its shape at any width. It uses GUI calls and
	/// Event.current, so it must run inside OnGUI, and rank_up_items must already be filled by
	/// GetRankUpItems, since its Length is read.
	/// </summary>
	public virtual void  DrawRankUp()
	{
		float baseSize = Screen.height * 0.04f;
		HUDxp3.fontSize = (int)(baseSize * 1.2f);
		GUIUpgrade_description.fontSize = (int)(baseSize * 0.5f);
		string hover = string.Empty;
		GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.4f, Screen.height * 0.2f, Screen.height * 0.8f, Screen.height * 0.5f), string.Empty, this.GUIRank_plate);
		GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.4f, Screen.height * 0.3f, Screen.height * 0.45f, Screen.height * 0.05f), "Rank " + scoreBoard.rank + " Unlocks", this.HUDxp3);
		// With a new bomb type, its icon takes the first slot at centre − 0.34h and upgrade icons
		// start one step right at centre − 0.24h; without one, upgrades start at centre − 0.34h.
		// Icons are 0.09h wide on a 0.1h step, so item 2 of the first layout starts at centre −
		// 0.04h.
		if (rank_up_type != null)
		{
			GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.34f, Screen.height * 0.35f, Screen.height * 0.09f, Screen.height * 0.09f), rank_up_type.icons[2], this.GUIUpgrade_item);
			if (new Rect(Screen.width * 0.5f - Screen.height * 0.34f, Screen.height * 0.35f, Screen.height * 0.09f, Screen.height * 0.09f).Contains(Event.current.mousePosition))
			{
				// Icons never overlap (0.09h wide on a 0.1h step), so at most one sets hover each
				// frame.
				hover = rankUpHoverEvent(true, rank_up_type);
			}
			for (int i = 0; i < rank_up_items.Length; i++)
			{
				GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.24f + Screen.height * 0.1f * i, Screen.height * 0.35f, Screen.height * 0.09f, Screen.height * 0.09f), rank_up_items[i].icon[2], this.GUIUpgrade_item);
				if (new Rect(Screen.width * 0.5f - Screen.height * 0.24f + Screen.height * 0.1f * i, Screen.height * 0.35f, Screen.height * 0.09f, Screen.height * 0.09f).Contains(Event.current.mousePosition))
				{
					hover = rankUpHoverEvent(false, rank_up_items[i]);
				}
			}
		}
		else
		{
			for (int i = 0; i < rank_up_items.Length; i++)
			{
				GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.34f + Screen.height * 0.1f * i, Screen.height * 0.35f, Screen.height * 0.09f, Screen.height * 0.09f), rank_up_items[i].icon[2], this.GUIUpgrade_item);
				if (new Rect(Screen.width * 0.5f - Screen.height * 0.34f + Screen.height * 0.1f * i, Screen.height * 0.35f, Screen.height * 0.09f, Screen.height * 0.09f).Contains(Event.current.mousePosition))
				{
					hover = rankUpHoverEvent(false, rank_up_items[i]);
				}
			}
		}
		// Shows the hovered icon's text, or an empty box when no icon is under the mouse.
		GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.36f, Screen.height * 0.45f, Screen.height * 0.72f, Screen.height * 0.13f), hover, this.GUIUpgrade_description);
		// Next loads level_properties.next_level; the restart button below reloads the current
		// level by its index.
		if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.04f, Screen.height * 0.6f, Screen.height * 0.32f, Screen.height * 0.08f), string.Empty, this.GUIVictory_next))
		{
			Application.LoadLevel(level_properties.next_level);
		}
		if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.35f, Screen.height * 0.6f, Screen.height * 0.32f, Screen.height * 0.08f), string.Empty, this.GUIVictory_restart))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	
	/// <summary>
	/// Collects what unlocks at exactly scoreBoard.rank: the bomb type whose unlockLevel equals it,
	/// and every upgrade of every type with that unlockLevel. bomb_upgrades is indexed by the same
	/// type, so it needs a row for each bombTypes entry. If several types match, the last one wins,
	/// and rank_up_type is written only on a match.
	/// </summary>
	public virtual void  GetRankUpItems()
	{
		List<UpgradeItem> items = new List<UpgradeItem>();
		for (int type = 0; type < upgradeList.bombTypes.Length; type++)
		{
			if (upgradeList.bombTypes[type].unlockLevel == scoreBoard.rank)
			{
				rank_up_type = upgradeList.bombTypes[type];
			}
			for (int upgrade = 0; upgrade < upgradeList.bomb_upgrades[type].Length; upgrade++)
			{
				if (upgradeList.getBombUpgrade(type, upgrade).unlockLevel == scoreBoard.rank)
				{
					items.Add(upgradeList.getBombUpgrade(type, upgrade));
				}
			}
		}
		// With nothing unlocked this is a zero-length array rather than null, so DrawRankUp's
		// loops draw no icons.
		rank_up_items = items.ToArray();
	}
	
	/// <summary>
	/// isType true means o is an UpgradeType, and false means it is an UpgradeItem. The flag must
	/// match the object passed in.
	/// </summary>
	public virtual string rankUpHoverEvent( bool isType,  object o)
	{
		string message;
		// A flag that does not match o makes the as-cast give null, and reading title then throws
		// NullReferenceException.
		if (isType)
		{
			UpgradeType upgradeType = o as UpgradeType;
			message = "<i><b><color=orange>" + upgradeType.title + "</color></b></i> - " + upgradeType.description;
		}
		else
		{
			UpgradeItem upgradeItem = o as UpgradeItem;
			message = "<i><b><color=orange>" + upgradeItem.title + "</color></b></i> - " + upgradeItem.description;
		}
		return message;
	}
	
	/// <summary>
	/// Click on one upgrade for one slot of a bomb type; the branch is chosen by the upgrade's
	/// status.
	/// </summary>
	public virtual void  bombUpgradeClickEvent( int type,  int upgradeIndex,  int slotIndex)
	{
		// Status -1 matches none of the branches, so clicking a locked upgrade does nothing.
		if (upgradeList.getBombUpgrade(type, upgradeIndex).status == 0)
		{
			// Money comes from the "money" pref (0 when missing) and is only compared here;
			// nothing is deducted before confirmation.
			if (upgradeList.getBombUpgrade(type, upgradeIndex).cost <= PlayerPrefs.GetInt("money", 0))
			{
				// Splitting "type,upgrade,slot" gives three strings, e.g. type 1, upgrade 4, slot
				// 0 gives {"1","4","0"}.
				string[] bombUpgradeIndex = (string.Empty + type + "," + upgradeIndex + "," + slotIndex).Split(new char[] {','});
				// StartCoroutine by name takes a single argument, so the purchase name and the
				// index strings travel together in one array.
				object[] parameters = new object[] {"BuyBombUpgrade", bombUpgradeIndex};
				// dialogInfo holds title, description and cost as strings, in that order.
				dialogInfo = new string[] {string.Empty + upgradeList.getBombUpgrade(type, upgradeIndex).title, string.Empty + upgradeList.getBombUpgrade(type, upgradeIndex).description, string.Empty + upgradeList.getBombUpgrade(type, upgradeIndex).cost};
				StartCoroutine(UpgradeHideAnimation());
				dialogActive = true;
				StartCoroutine("WaitForConfirmation", parameters);
			}
			else
			{
				this.audio.PlayOneShot(invalidSound, PlayerPrefs.GetFloat("SFX_Volume", 1));
			}
		}
		else if (upgradeList.getBombUpgrade(type, upgradeIndex).status == 1)
		{
			// Whatever currently sits in the slot is marked owned-but-unequipped and its per-spawn
			// cost taken away before it is replaced.
			upgradeList.bombTypes[type].activeUpgrades[slotIndex].status = 1;
			// Example: base per-spawn cost 10, old slot upgrade 3, new upgrade 5 gives 10 − 3 + 5
			// = 12 after the add below.
			upgradeList.bombTypes[type].perSpawnCost = upgradeList.bombTypes[type].perSpawnCost - upgradeList.bombTypes[type].activeUpgrades[slotIndex].perSpawnCost;
			this.audio.PlayOneShot(upgradeSound, PlayerPrefs.GetFloat("SFX_Volume", 1));
			upgradeList.getBombUpgrade(type, upgradeIndex).status = 2;
			upgradeList.bombTypes[type].activeUpgrades[slotIndex] = upgradeList.bomb_upgrades[type][upgradeIndex];
			upgradeList.bombTypes[type].perSpawnCost = upgradeList.bombTypes[type].perSpawnCost + upgradeList.bomb_upgrades[type][upgradeIndex].perSpawnCost;
			// Both are reset to -1 after any equip or removal.
			expandedType = -1;
			editingSlot = -1;
		}
		else if (upgradeList.getBombUpgrade(type, upgradeIndex).status == 2)
		{
			// Removal puts the upgrade back to owned, subtracts its per-spawn cost once, and
			// empties every slot whose upgrade has the same title with a new UpgradeItem. Title is
			// the match key, so upgrades sharing a title are all cleared.
			upgradeList.getBombUpgrade(type, upgradeIndex).status = 1;
			upgradeList.bombTypes[type].perSpawnCost = upgradeList.bombTypes[type].perSpawnCost - upgradeList.bomb_upgrades[type][upgradeIndex].perSpawnCost;
			for (int t = 0; t < upgradeList.bombTypes[type].slots; t++)
			{
				if (upgradeList.bombTypes[type].activeUpgrades[t].title == upgradeList.getBombUpgrade(type, upgradeIndex).title)
				{
					upgradeList.bombTypes[type].activeUpgrades[t] = new UpgradeItem();
				}
			}
			expandedType = -1;
			editingSlot = -1;
		}
	}
	
	/// <summary>
	/// Hover text for an UpgradeItem: -1 gives the rank needed, 0 the purchase price, and any other
	/// status the per-spawn cost it adds.
	/// </summary>
	public virtual string bombUpgradeHoverEvent( UpgradeItem up)
	{
		string result = string.Empty;
		if (up.status == -1)
		{
			result = "<i><b><color=orange>" + up.title + "</color></b></i> (Requires<color=red> Rank " + up.unlockLevel + "</color>) - " + up.description;
		}
		else if (up.status == 0)
		{
			result = "<i><b><color=orange>" + up.title + "</color></b></i> (Costs<color=green> $" + up.cost + "</color>) - " + up.description;
		}
		else
		{
			result = "<i><b><color=orange>" + up.title + "</color></b></i> (Adds <color=green> $" + up.perSpawnCost + "</color> to dispense cost of bomb) - " + up.description;
		}
		return result;
	}
	
	/// <summary>
	/// Same three texts as the UpgradeItem overload, looked up in upgradeList by type and index.
	/// </summary>
	public virtual string bombUpgradeHoverEvent( int type,  int upgradeIndex)
	{
		string result = string.Empty;
		if (upgradeList.getBombUpgrade(type, upgradeIndex).status == -1)
		{
			result = "<i><b><color=orange>" + upgradeList.getBombUpgrade(type, upgradeIndex).title + "</color></b></i> (Requires<color=red> Rank " + upgradeList.getBombUpgrade(type, upgradeIndex).unlockLevel + "</color>) - " + upgradeList.getBombUpgrade(type, upgradeIndex).description;
		}
		else if (upgradeList.getBombUpgrade(type, upgradeIndex).status == 0)
		{
			result = "<i><b><color=orange>" + upgradeList.getBombUpgrade(type, upgradeIndex).title + "</color></b></i> (Costs<color=green> $" + upgradeList.getBombUpgrade(type, upgradeIndex).cost + "</color>) - " + upgradeList.getBombUpgrade(type, upgradeIndex).description;
		}
		else
		{
			result = "<i><b><color=orange>" + upgradeList.getBombUpgrade(type, upgradeIndex).title + "</color></b></i> (Adds <color=green> $" + upgradeList.getBombUpgrade(type, upgradeIndex).perSpawnCost + "</color> to dispense cost of bomb) - " + upgradeList.getBombUpgrade(type, upgradeIndex).description;
		}
		return result;
	}
	
	/// <summary>
	/// Only status 0 reacts; clicks on locked or owned types are ignored.
	/// </summary>
	public virtual void  bombTypeClickEvent( int type)
	{
		if (upgradeList.getBombType(type).status == 0)
		{
			if (upgradeList.getBombType(type).cost <= PlayerPrefs.GetInt("money", 0))
			{
				// With no comma the split gives a one-element array, e.g. {"2"}, so BuyBombType
				// gets the same array shape as BuyBombUpgrade.
				string[] bombTypeIndex = (string.Empty + type).Split(new char[] {','});
				object[] parameters = new object[] {"BuyBombType", bombTypeIndex};
				dialogInfo = new string[] {string.Empty + upgradeList.getBombType(type).title, string.Empty + upgradeList.getBombType(type).description, string.Empty + upgradeList.getBombType(type).cost};
				StartCoroutine(UpgradeHideAnimation());
				dialogActive = true;
				StartCoroutine("WaitForConfirmation", parameters);
			}
			else
			{
				this.audio.PlayOneShot(invalidSound, PlayerPrefs.GetFloat("SFX_Volume", 1));
			}
		}
	}
	
	/// <summary>
	/// For any status other than -1 and 0, the text shows perSpawnCost per bomb instead of the
	/// purchase cost.
	/// </summary>
	public virtual string bombTypeHoverEvent( int type)
	{
		string result = string.Empty;
		if (upgradeList.getBombType(type).status == -1)
		{
			result = "<i><b><color=orange>" + upgradeList.getBombType(type).title + "</color></b></i> (Requires <color=red>Rank " + upgradeList.getBombType(type).unlockLevel + "</color>) - " + upgradeList.getBombType(type).description;
		}
		else if (upgradeList.getBombType(type).status == 0)
		{
			result = "<i><b><color=orange>" + upgradeList.getBombType(type).title + "</color></b></i> (Costs<color=green> $" + upgradeList.getBombType(type).cost + "</color>) - " + upgradeList.getBombType(type).description;
		}
		else
		{
			result = "<i><b><color=orange>" + upgradeList.getBombType(type).title + "</color></b></i> (Costs<color=green> $" + upgradeList.getBombType(type).perSpawnCost + "</color> per bomb) - " + upgradeList.getBombType(type).description;
		}
		return result;
	}
	
	/// <summary>
	/// Reloads every binding from PlayerPrefs, falling back to a default name for each one that was
	/// never bound.
	/// </summary>
	public virtual void  UpdateKeys()
	{
		spawnBomb = PlayerPrefs.GetString("spawnBombKey", "space");
		skipTrack = PlayerPrefs.GetString("skipTrackKey", "m");
		speedUp = PlayerPrefs.GetString("speedUpKey", ".");
		slowDown = PlayerPrefs.GetString("slowDownKey", ",");
		volumeUp = PlayerPrefs.GetString("volumeUpKey", "]");
		volumeDown = PlayerPrefs.GetString("volumeDownKey", "[");
		modifier = PlayerPrefs.GetString("modifierKey", "left shift");
		// alt_mod is the right-hand key of the modifier's family. A modifier other than these
		// three left keys leaves alt_mod and altModKey as they were.
		if (modifier == "left shift")
		{
			PlayerPrefs.SetString("altModKey", "right shift");
			alt_mod = "right shift";
		}
		else if (modifier == "left ctrl")
		{
			PlayerPrefs.SetString("altModKey", "right ctrl");
			alt_mod = "right ctrl";
		}
		else if (modifier == "left alt")
		{
			PlayerPrefs.SetString("altModKey", "right alt");
			alt_mod = "right alt";
		}
		upgradeMenu = PlayerPrefs.GetString("upgradesKey", "tab");
		bombSelMenu = PlayerPrefs.GetString("bombSelKey", "b");
		hintHotkey = PlayerPrefs.GetString("hintHotkeyKey", "q");
		magnetToggle = PlayerPrefs.GetString("magnetToggleKey", "t");
		toolReset = PlayerPrefs.GetString("toolResetKey", "r");
		selectStandardBomb = PlayerPrefs.GetString("selectStandardBombKey", "f1");
		selectDynamite = PlayerPrefs.GetString("selectDynamiteKey", "f2");
		selectLitterbug = PlayerPrefs.GetString("selectLitterbugKey", "f3");
		selectWARP = PlayerPrefs.GetString("selectWARPKey", "f4");
		// input_manager is updated last, after every field here and altModKey have been set.
		input_manager.UpdateKeys();
	}
	
	/// <summary>
	/// Eases a negative scroll back to 0: each frame it shrinks by 5%, e.g. -100 → -95 → -90.25,
	/// taking about 90 frames to pass -1, then it is snapped to 0. A scroll of -1 or more skips the
	/// loop.
	/// </summary>
	public virtual System.Collections.IEnumerator PullUp()
	{
		while (scroll < -1)
		{
			scroll -= 0.05f * scroll;
			yield return null;
		}
		scroll = 0;
		scrolling = true;
		// MouseScroll never ends, so the last wheel loop is stopped by name before another starts,
		// or several wheel loops would add to scroll each frame.
		StopCoroutine("MouseScroll");
		StartCoroutine("MouseScroll");
	}
	
	/// <summary>
	/// Reads the wheel each frame. The axis is multiplied by -100, so wheel up lowers scroll, e.g.
	/// axis 0.1 gives deltaScroll -10 and scroll falls by 20. The limits are 0 and 1.5 ×
	/// Screen.height; each is tested before the step is added, and scroll is set to the limit once
	/// it is at or past it.
	/// </summary>
	public virtual System.Collections.IEnumerator MouseScroll()
	{
		while (true)
		{
			deltaScroll = Input.GetAxis("Mouse ScrollWheel") * -100;
			if (deltaScroll < 0)
			{
				if (scroll > 0)
				{
					scroll += deltaScroll * 2;
				}
				else
				{
					scroll = 0;
				}
			}
			else if (deltaScroll > 0)
			{
				if (scroll < Screen.height * 1.5f)
				{
					scroll += deltaScroll * 2;
				}
				else
				{
					scroll = Screen.height * 1.5f;
				}
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// key is the binding's base name, e.g. "spawnBomb" writes "spawnBombKey", the pref UpdateKeys
	/// reads, so a new binding takes effect the next time UpdateKeys runs. On a frame with a usable
	/// key it stores and returns the key's name and clears changingKey.
	/// </summary>
	public virtual string BindKey( string key)
	{
		// Only the first typed character of the frame is used, as every branch returns. Typed
		// characters are checked before the key codes below, so one typed in the same frame as an
		// F-key wins.
		foreach (char c in Input.inputString)
		{
			// '\x8' is the backspace character as it appears in inputString.
			if (c == '\x8')
			{
				PlayerPrefs.SetString(key + "Key", "backspace");
				changingKey = string.Empty;
				return "backspace";
			}
			// Both '\n' and '\r' count as the return key, because either can arrive for the same key.
			if (c == '\n' || c == '\r')
			{
				PlayerPrefs.SetString(key + "Key", "return");
				changingKey = string.Empty;
				return "return";
			}
			// A space is stored as "space", the same name UpdateKeys uses as the default for
			// spawnBomb.
			if (string.Empty + c == " ")
			{
				PlayerPrefs.SetString(key + "Key", "space");
				changingKey = string.Empty;
				return "space";
			}
			// Any other character is stored as a one-character name, such as "m" or ".", the same
			// form as the defaults in UpdateKeys. Shift and caps lock change the character but not
			// the key, so the name is the unshifted character of a US keyboard, as key names are.
			int shifted = "~!@#$%^&*()_+{}|:\"<>?".IndexOf(c);
			char keyChar = shifted >= 0 ? "`1234567890-=[]\\;',./"[shifted] : char.ToLowerInvariant(c);
			PlayerPrefs.SetString(key + "Key", string.Empty + keyChar);
			changingKey = string.Empty;
			return string.Empty + keyChar;
		}
		// Keys that type no character are checked by key code in a fixed order: F1 to F12, then
		// shift, alt and ctrl on each side, then tab. The modifier names match the ones UpdateKeys
		// compares against.
		if (Input.anyKey)
		{
			if (Input.GetKeyDown(KeyCode.F1))
			{
				PlayerPrefs.SetString(key + "Key", "f1");
				changingKey = string.Empty;
				return "f1";
			}
			if (Input.GetKeyDown(KeyCode.F2))
			{
				PlayerPrefs.SetString(key + "Key", "f2");
				changingKey = string.Empty;
				return "f2";
			}
			if (Input.GetKeyDown(KeyCode.F3))
			{
				PlayerPrefs.SetString(key + "Key", "f3");
				changingKey = string.Empty;
				return "f3";
			}
			if (Input.GetKeyDown(KeyCode.F4))
			{
				PlayerPrefs.SetString(key + "Key", "f4");
				changingKey = string.Empty;
				return "f4";
			}
			if (Input.GetKeyDown(KeyCode.F5))
			{
				PlayerPrefs.SetString(key + "Key", "f5");
				changingKey = string.Empty;
				return "f5";
			}
			if (Input.GetKeyDown(KeyCode.F6))
			{
				PlayerPrefs.SetString(key + "Key", "f6");
				changingKey = string.Empty;
				return "f6";
			}
			if (Input.GetKeyDown(KeyCode.F7))
			{
				PlayerPrefs.SetString(key + "Key", "f7");
				changingKey = string.Empty;
				return "f7";
			}
			if (Input.GetKeyDown(KeyCode.F8))
			{
				PlayerPrefs.SetString(key + "Key", "f8");
				changingKey = string.Empty;
				return "f8";
			}
			if (Input.GetKeyDown(KeyCode.F9))
			{
				PlayerPrefs.SetString(key + "Key", "f9");
				changingKey = string.Empty;
				return "f9";
			}
			if (Input.GetKeyDown(KeyCode.F10))
			{
				PlayerPrefs.SetString(key + "Key", "f10");
				changingKey = string.Empty;
				return "f10";
			}
			if (Input.GetKeyDown(KeyCode.F11))
			{
				PlayerPrefs.SetString(key + "Key", "f11");
				changingKey = string.Empty;
				return "f11";
			}
			if (Input.GetKeyDown(KeyCode.F12))
			{
				PlayerPrefs.SetString(key + "Key", "f12");
				changingKey = string.Empty;
				return "f12";
			}
			if (Input.GetKeyDown(KeyCode.LeftShift))
			{
				PlayerPrefs.SetString(key + "Key", "left shift");
				changingKey = string.Empty;
				return "left shift";
			}
			if (Input.GetKeyDown(KeyCode.RightShift))
			{
				PlayerPrefs.SetString(key + "Key", "right shift");
				changingKey = string.Empty;
				return "right shift";
			}
			if (Input.GetKeyDown(KeyCode.LeftAlt))
			{
				PlayerPrefs.SetString(key + "Key", "left alt");
				changingKey = string.Empty;
				return "left alt";
			}
			if (Input.GetKeyDown(KeyCode.RightAlt))
			{
				PlayerPrefs.SetString(key + "Key", "right alt");
				changingKey = string.Empty;
				return "right alt";
			}
			if (Input.GetKeyDown(KeyCode.LeftControl))
			{
				PlayerPrefs.SetString(key + "Key", "left ctrl");
				changingKey = string.Empty;
				return "left ctrl";
			}
			if (Input.GetKeyDown(KeyCode.RightControl))
			{
				PlayerPrefs.SetString(key + "Key", "right ctrl");
				changingKey = string.Empty;
				return "right ctrl";
			}
			if (Input.GetKeyDown(KeyCode.Tab))
			{
				PlayerPrefs.SetString(key + "Key", "tab");
				changingKey = string.Empty;
				return "tab";
			}
		}
		// No key bound this frame, so changingKey keeps its value.
		return string.Empty;
	}
}
