/*
 * Shows the end-of-demo screen. Start clears the saved demo progress keys and sets time scale back
 * to 1, which lets the deltaTime-driven FadeIn take fade from 1 to 0 in about a second. OnGUI
 * draws the fade plate over the end plate at that alpha.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class demo_end_plate : MonoBehaviour {

	private float fade;
	public GUIStyle fade_plate;
	public GUIStyle end_plate;

	// Use this for initialization
	public virtual void Start () {
		PlayerPrefs.DeleteKey("demo_first_run");
		PlayerPrefs.DeleteKey("demo_Continue_level");
		Time.timeScale = 1;

		fade = 1;
		StartCoroutine(FadeIn());
	}

	public virtual IEnumerator FadeIn(){
		while(fade > 0){
			fade -= Time.deltaTime;
			yield return null;
		}
		fade = 0;
	}
	
	// Update is called once per frame
	private bool down;
	public virtual void Update () {
		// A click counts only after the fade has ended, because FadeIn sets fade to exactly 0.
		if(fade == 0){
			if(Input.GetMouseButtonDown(0))
				down = true;
			if(down && Input.GetMouseButtonUp(0))
				Application.LoadLevel("demo_main_menu");
		}
	}

	public virtual void OnGUI(){

		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, end_plate);
		
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, fade);
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, fade_plate);
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, 1);
	}


}
