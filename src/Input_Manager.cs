/*
 * Loads the player's key bindings from PlayerPrefs into public string fields, each a Unity key
 * name such as "space" or "f1", falling back to a built-in default when nothing is saved. Start
 * fills them once. UpdateKeys reads the same entries again so the fields pick up bindings saved
 * later. The only derived binding is alt_mod, which UpdateKeys sets to the right-hand twin of the
 * modifier key and writes back to PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class Input_Manager : MonoBehaviour 
{
	/// <summary>
	/// Each field's PlayerPrefs entry is its name plus "Key", except alt_mod ("altModKey"),
	/// upgradeMenu ("upgradesKey") and bombSelMenu ("bombSelKey").
	/// </summary>
	public string spawnBomb; 
	public string skipTrack;
	public string speedUp; 
	public string slowDown;
	public string volumeUp; 
	public string volumeDown;
	public string modifier; 
	public string alt_mod;
	public string upgradeMenu; 
	public string bombSelMenu;
	public string hintHotkey;
	public string magnetToggle; 
	public string toolReset;
	public string selectStandardBomb; 
	public string selectDynamite;
	public string selectLitterbug; 
	public string selectWARP;
	
	public void Start ()
	{
		// Get bindings (or defaults if not available).
		// YOU CAN CHANGE THE DEFAULTS HERE!
		spawnBomb = PlayerPrefs.GetString("spawnBombKey", "space");
		skipTrack = PlayerPrefs.GetString("skipTrackKey", "m");
		speedUp = PlayerPrefs.GetString("speedUpKey", ".");
		slowDown = PlayerPrefs.GetString("slowDownKey", ",");
		volumeUp = PlayerPrefs.GetString("volumeUpKey", "]");
		volumeDown = PlayerPrefs.GetString("volumeDownKey", "[");
		modifier = PlayerPrefs.GetString("modifierKey", "left shift");
		// In Start alt_mod is read straight from its stored entry, while UpdateKeys derives it
		// from modifier.
		alt_mod = PlayerPrefs.GetString("altModKey", "right shift"); // this uses hard keys to determine up/down volume key assignment
		upgradeMenu = PlayerPrefs.GetString("upgradesKey", "tab");
		bombSelMenu = PlayerPrefs.GetString("bombSelKey", "b");
		hintHotkey = PlayerPrefs.GetString("hintHotkeyKey", "q");
		magnetToggle = PlayerPrefs.GetString("magnetToggleKey", "t");
		toolReset = PlayerPrefs.GetString("toolResetKey", "r");
		selectStandardBomb = PlayerPrefs.GetString("selectStandardBombKey", "f1");
		selectDynamite = PlayerPrefs.GetString("selectDynamiteKey", "f2");
		selectLitterbug =  PlayerPrefs.GetString("selectLitterbugKey", "f3");
		selectWARP =  PlayerPrefs.GetString("selectWARPKey", "f4");
	}
	
	/// <summary>
	/// These defaults must match Start's, or a missing entry gives a different binding depending on
	/// which method ran last.
	/// </summary>
	public void UpdateKeys ()
	{
		// This is meh.
		// We update on leaving the options page to tell all current scripts to get new bindings.
		
		spawnBomb = PlayerPrefs.GetString("spawnBombKey", "space");
		skipTrack = PlayerPrefs.GetString("skipTrackKey", "m");
		speedUp = PlayerPrefs.GetString("speedUpKey", ".");
		slowDown = PlayerPrefs.GetString("slowDownKey", ",");
		volumeUp = PlayerPrefs.GetString("volumeUpKey", "]");
		volumeDown = PlayerPrefs.GetString("volumeDownKey", "[");
		modifier = PlayerPrefs.GetString("modifierKey", "left shift");
		
		// Maps the left modifier to its right-hand twin, e.g. "left ctrl" gives "right ctrl", and
		// saves it so Start reads the same value next time. Any other modifier leaves alt_mod and
		// its stored entry unchanged.
		if(modifier == "left shift") {
			PlayerPrefs.SetString("altModKey", "right shift");
			alt_mod = "right shift";
		} else if(modifier == "left ctrl") {
			PlayerPrefs.SetString("altModKey", "right ctrl");
			alt_mod = "right ctrl";
		} else if(modifier == "left alt") {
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
		selectLitterbug =  PlayerPrefs.GetString("selectLitterbugKey", "f3");
		selectWARP =  PlayerPrefs.GetString("selectWARPKey", "f4");
		
	}
}
