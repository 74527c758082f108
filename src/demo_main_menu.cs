/*
 * Runs the demo title menu. Awake raises quality to level 5 on a first run, and Start places the
 * camera and fades in. OnGUI draws the title, the menu buttons and a fade overlay each frame. The
 * saved demo_first_run flag picks between a new-game and a continue button, and choosing new game
 * or options stores the flag as 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class demo_main_menu : MonoBehaviour {
	
	private float fade;
	private float targetFade;
	private int prev;
	public GUIStyle titleGUI;
	public GUIStyle demoGUI;
	public GUIStyle newGameGUI;
	public GUIStyle continueGameGUI;
	public GUIStyle optionsGUI;
	public GUIStyle exitGUI;
	public GUIStyle fadeGUI;
	public GUIStyle bgGUI;

	public float lastFrameTime;

	private Texture2D current_tex;
	public Texture2D[] bg_tex;

	private bool first_run;
	
	public virtual void Awake () {
		first_run = (PlayerPrefs.GetInt("demo_first_run", 0) == 0);
		if(first_run)
			QualitySettings.SetQualityLevel(5);
	}


	// Use this for initialization
	public virtual void Start () {
		first_run = (PlayerPrefs.GetInt("demo_first_run", 0) == 0);
		transform.position = new Vector3(90, 4.5f, 820);
		fade = 1;
		targetFade = 0;
		camera.orthographicSize = 2;
		StartCoroutine(FadeIn());
	}
	
	public virtual IEnumerator FadeIn(){
		while(fade > 0){
			fade -= Time.deltaTime;
			yield return null;
		}
		fade = 0;
	}
	
	public virtual IEnumerator FadeOut(){
		while(fade < 1){
			fade += Time.deltaTime;
			yield return null;
		}
		fade = 1;
	}
	
	public virtual void OnGUI () {
		//buttons
		GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.45f, Screen.height*0.05f, Screen.height*0.9f, Screen.height*0.3f), string.Empty, titleGUI);

		GUI.Box(new Rect(Screen.width*0.5f + Screen.height*0.2f, Screen.height*0.2f, Screen.height*0.35f, Screen.height*0.15f), string.Empty, demoGUI);

		// Button rects are sized by screen height and centred. At 1920x1080 each button is 432
		// wide and starts at x 744, with rows at 40, 52 and 64 percent of the height.
		if (first_run){
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.2f, Screen.height * 0.4f, Screen.height * 0.4f, Screen.height * 0.095f), string.Empty, newGameGUI)) {
				PlayerPrefs.SetInt("demo_first_run", 1);
				Application.LoadLevel ("Green Gulch");
			}
		}
		else
			if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.2f, Screen.height * 0.4f, Screen.height * 0.4f, Screen.height * 0.095f), string.Empty, continueGameGUI)) {
				// Loads the level saved in demo_Continue_level, or Green Gulch if none is stored.
				Application.LoadLevel (PlayerPrefs.GetString("demo_Continue_level", "Green Gulch"));
			
			}

		if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.2f, Screen.height * 0.52f, Screen.height * 0.4f, Screen.height * 0.095f), string.Empty, optionsGUI)) {
			PlayerPrefs.SetInt("demo_first_run", 1);
			Application.LoadLevel ("options_menu");
		}
		
		if (GUI.Button (new Rect (Screen.width * 0.5f - Screen.height * 0.2f, Screen.height * 0.64f, Screen.height * 0.4f, Screen.height * 0.095f), string.Empty, exitGUI)) {
			Application.Quit ();
		}

		// The overlay is drawn last so it covers everything at the current fade alpha. Alpha is
		// then reset to 1 so later GUI draws stay opaque.
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, fade);
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, fadeGUI);
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, 1);
	}


}
