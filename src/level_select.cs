/*
 * Keeps the level-select camera where the player left it. Awake loads a saved x,y from
 * Camera_Recall into level_properties.cameraStart, Start saves the current position there every
 * half second, and OnGUI draws a back button and the lifetime score.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

[System.Serializable]
public class level_select : MonoBehaviour {
	public GUIStyle menu_back;
	public GUIStyle lifetimeScore;
	private Level_Properties level_properties;
	public int lifetime_score = 0;
	// Use this for initialization
	public virtual void Awake () {
		level_properties = gameObject.GetComponent(typeof(Level_Properties)) as Level_Properties;
		string[] tempCamRecall = PlayerPrefs.GetString("Camera_Recall", "-1,-1").Split(","[0]);
		Vector2 camR = new Vector2(float.Parse(tempCamRecall[0], CultureInfo.InvariantCulture), float.Parse(tempCamRecall[1], CultureInfo.InvariantCulture));
		// -1,-1 is the default when nothing is saved, so that exact position is never restored.
		if(camR != new Vector2(-1,-1))
			level_properties.cameraStart = camR;
	}
	
	public virtual void Start () {
		StartCoroutine(UpdateStartPosition());
	}
	
	public virtual IEnumerator UpdateStartPosition(){
		while(true){
			yield return new WaitForSeconds(0.5f);
			// Written with two decimals in invariant culture to match the parse in Awake, so x
			// 12.5 and y 3 give "12.50,3.00".
			PlayerPrefs.SetString("Camera_Recall", transform.position.x.ToString("F2", CultureInfo.InvariantCulture) + "," + transform.position.y.ToString("F2", CultureInfo.InvariantCulture));
		}
	}

	public virtual void OnGUI(){
		if(GUI.Button(new Rect(0, 0, Screen.width*0.2f, Screen.height*0.08f), string.Empty, menu_back)){
			Application.LoadLevel("main_menu");
		}

		lifetimeScore.fontSize = (int)(Screen.height * 0.04f);
		GUI.Box(new Rect(Screen.width*0.5f - Screen.height*0.3f, Screen.height*0.925f, Screen.height*0.6f, Screen.height*0.15f), "Lifetime Score: " + lifetime_score, lifetimeScore);
	}
}
