/*
 * Runs the main menu: a self-playing demo that loops behind a menu with a blinking button. Start
 * launches StartSelecting, which moves this object to one of four stage positions and starts the
 * matching PlayScene coroutine. Each PlayScene spawns gem prefabs, fades in, throws bomb prefabs
 * at scripted velocities, fades out and calls SelectScene, which starts a different scene, so the
 * cycle repeats until a level is loaded. FadeIn, FadeOut and OnGUI share fade as the alpha of a
 * full-screen overlay, while Update pulses flash, which OnGUI turns into the blinking New Game
 * button.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Main_Menu : MonoBehaviour {
	/// <summary>
	/// Blink level of the New Game button, which Update keeps moving between about 30 and 100;
	/// OnGUI multiplies it by 0.01 to get an alpha.
	/// </summary>
	private float flash = 100;
	/// <summary>
	/// Direction of the blink: true while flash climbs toward 100, false while it falls toward 30.
	/// </summary>
	private bool  increasing = true;
	public Transform bomb;
	/// <summary>
	/// Most recently thrown bomb, kept so a scene can still reach it after the next wait.
	/// </summary>
	private Transform  clone = null;
	/// <summary>
	/// Overlay alpha, from 0 for a clear view to 1 for fully covered; only Start, FadeIn and
	/// FadeOut write it.
	/// </summary>
	private float fade;
	private float targetFade;
	/// <summary>
	/// Index of the scene now playing, so that SelectScene never picks the same scene twice in a
	/// row.
	/// </summary>
	private int prev;
	
	//precious material prefabs
	public Transform topaz;
	public Transform emerald;
	public Transform diamond;
	public Transform ruby;
	public Transform sapphire;
	public Transform amethyst;
	
	public GUIStyle titleGUI;
	public GUIStyle demoGUI;
	public GUIStyle newGameGUI;
	public GUIStyle continueGameGUI;
	public GUIStyle loadGameGUI;
	public GUIStyle optionsGUI;
	public GUIStyle exitGUI;
	public GUIStyle fadeGUI;
	
	/// <summary>
	/// Real-time stamp of the last blink step; Start seeds it so that the first step in Update does
	/// not add all the time since startup.
	/// </summary>
	public float lastFrameTime;
	
	
	public virtual void  Start (){
		fade = 0;
		targetFade = 0;
		((Game_Manager)(GameObject.FindWithTag("Manager").GetComponent(typeof(Game_Manager)))).SetGameState(0);
		StartCoroutine("StartSelecting");
		// Fixes the visible width rather than the height. At 16:9 the size is 9 / 1.778 ≈ 5.06, so
		// the view is about 10.1 units tall and 18 units wide on any aspect ratio.
		camera.orthographicSize = 9 / ((float)Screen.width / Screen.height);
			
		lastFrameTime = Time.realtimeSinceStartup;
	}
	
	public virtual IEnumerator  StartSelecting (){
		// Each branch places the view at a stage, spawns its gems and then removes every object
		// tagged Ore (branch 2 waits five seconds first) before its scene coroutine takes over.
		int i =  Random.Range(0,4);
			//DEBUG
		i = 3;
		prev = i;
		GameObject[] ores;
		
		if (i == 0){
			transform.position = new Vector3(10,4,820);
			Instantiate(sapphire, new Vector3(12,0.5f,800.043489f), Quaternion.identity);
			Instantiate(ruby, new Vector3(3,7.640757f,800.043518f), Quaternion.identity);
			ores = GameObject.FindGameObjectsWithTag("Ore");
			for (var j = 0; j < ores.Length; j++)
				Destroy(ores[j]);
			
			StartCoroutine(PlayScene1());
		}else
		if (i == 1){
			transform.position = new Vector3(50,4.5f,820);
			Instantiate(diamond, new Vector3(58.5f,4.75f,800.01538f), Quaternion.identity);
			Instantiate(topaz, new Vector3(55.5f,6.25f,800.004883f), Quaternion.identity);
			Instantiate(ruby, new Vector3(52.5f,7.75f,800.049561f), Quaternion.identity);
			ores = GameObject.FindGameObjectsWithTag("Ore");
			for (var j = 0; j < ores.Length; j++)
				Destroy(ores[j]);
			
			StartCoroutine(PlayScene2());
		}else
		if (i == 2){
			transform.position = new Vector3(90,4.5f,820);
			Instantiate(diamond, new Vector3(98,3.6f,800), Quaternion.identity);
			Instantiate(emerald, new Vector3(92.5f,7,799.903015f), Quaternion.identity);
			Instantiate(amethyst, new Vector3(83.7f,8.4f,800), Quaternion.identity);
			yield return new WaitForSeconds(5);
				
			ores = GameObject.FindGameObjectsWithTag("Ore");
			for (var j = 0; j < ores.Length; j++)
				Destroy(ores[j]);
			
			StartCoroutine(PlayScene3());
		}else
		if (i == 3){
			transform.position = new Vector3(130,4.5f,820);
			Instantiate(topaz, new Vector3(123.5f,6.5f,800), Quaternion.identity);
			
			ores = GameObject.FindGameObjectsWithTag("Ore");
			for (var j = 0; j < ores.Length; j++)
				Destroy(ores[j]);
			
			StartCoroutine(PlayScene4());
		}
	}
	
	public virtual IEnumerator  SelectScene (){
		// Draws again until the index differs from prev, yielding one frame per retry. With four
		// scenes, each draw succeeds with a chance of 3/4.
		int i = Random.Range(0,4);
		while(i == prev){
			i = Random.Range(0,4);
			yield return null;
		}
		
		prev = i;
		
		if (i == 0)
			StartCoroutine(PlayScene1());
		else if (i == 1)
			StartCoroutine(PlayScene2());
		else if (i == 2)
			StartCoroutine(PlayScene3());
		else if (i == 3)
			StartCoroutine(PlayScene4());	
	}
	
	public virtual IEnumerator  PlayScene1 (){
		// Every PlayScene follows the same timeline: move and spawn while the previous FadeOut
		// still covers the view, wait 2 s, fade in over about 1 s, throw bombs, fade out, wait 1 s
		// while covered, then hand over to SelectScene.
		transform.position = new Vector3(10,4,820);
		Instantiate(sapphire, new Vector3(12,0.5f,800.043489f), Quaternion.identity);
		Instantiate(ruby, new Vector3(3,7.640757f,800.043518f), Quaternion.identity);
		yield return new WaitForSeconds(2);
		StartCoroutine(FadeIn());
		yield return new WaitForSeconds(1);
		
		
		// Bombs start at x 25, six units past the right edge of the view (10 + 9 = 19), and are
		// thrown leftward; the waits between throws set the demo's timing.
		clone = (Transform)Instantiate(bomb, new Vector3(25, 3.75f, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(-10, -1, 0);
		yield return new WaitForSeconds(0.6f);
		
		clone = (Transform)Instantiate(bomb, new Vector3(25, 3, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(-7, -2, 0);
		yield return new WaitForSeconds(3);
		
		clone = (Transform)Instantiate(bomb, new Vector3(25, 4, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(-12, -7, 0);
		
		yield return new WaitForSeconds(5);
		StartCoroutine(FadeOut());
		yield return new WaitForSeconds(1);
		StartCoroutine(SelectScene());
	}
	
	public virtual IEnumerator  PlayScene2 (){
		transform.position = new Vector3(50,4.5f,820);
		Instantiate(diamond, new Vector3(58.5f,4.75f,800.015380859375f), Quaternion.identity);
		Instantiate(topaz, new Vector3(55.5f,6.25f,800.004882812500f), Quaternion.identity);
		Instantiate(ruby, new Vector3(52.5f,7.75f,800.049560546875f), Quaternion.identity);
		yield return new WaitForSeconds(2);
		StartCoroutine(FadeIn());
		yield return new WaitForSeconds(1);
		
		// Here bombs start at x 38, left of the view that spans 41 to 59, and travel right with no
		// vertical speed.
		clone = (Transform)Instantiate(bomb, new Vector3(38, 7.5f, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(10, 0, 0);
		yield return new WaitForSeconds(1);
		
		clone = (Transform)Instantiate(bomb, new Vector3(38, 7.5f, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(5, 0, 0);
		yield return new WaitForSeconds(1.9f);
		
		clone = (Transform)Instantiate(bomb, new Vector3(38, 7.7f, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(10, 0, 0);
		yield return new WaitForSeconds(1);
		
		clone = (Transform)Instantiate(bomb, new Vector3(38, 6.5f, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(5, 0, 0);
		yield return new WaitForSeconds(3.45f);
		
		clone = (Transform)Instantiate(bomb, new Vector3(38, 7.7f, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(3, 0, 0);
		yield return new WaitForSeconds(1);
		
		clone = (Transform)Instantiate(bomb, new Vector3(38, 7.7f, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(5, 0, 0);
		yield return new WaitForSeconds(0.5f);
		
		clone = (Transform)Instantiate(bomb, new Vector3(38, 7.7f, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(5, 0, 0);
		
		yield return new WaitForSeconds(3);
		
		StartCoroutine(FadeOut());
		yield return new WaitForSeconds(1);
		StartCoroutine(SelectScene());
	}
	
	public virtual IEnumerator  PlayScene3 (){
		transform.position = new Vector3(90,4,820);
		Instantiate(diamond, new Vector3(98,3.6f,800), Quaternion.identity);
		Instantiate(emerald, new Vector3(92.5f,7,799.903015136719f), Quaternion.identity);
		Instantiate(amethyst, new Vector3(83.7f,8.4f,800), Quaternion.identity);
		yield return new WaitForSeconds(2);
		StartCoroutine(FadeIn());
		yield return new WaitForSeconds(1);
		
		clone = (Transform)Instantiate(bomb, new Vector3(78, 4, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(10, -2, 0);
		yield return new WaitForSeconds(2.5f);
		
		((Bomb_Default)(clone.GetComponent(typeof(Bomb_Default)))).fuse_lit = true;
		// The line above sets fuse_lit on the first bomb while clone still refers to it. Moving it
		// below this Instantiate would flag the new bomb instead.
		clone = (Transform)Instantiate(bomb, new Vector3(78, 4, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(8.5f, -6, 0);
		yield return new WaitForSeconds(3);
		
		clone = (Transform)Instantiate(bomb, new Vector3(78, 4, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(12, -7, 0);
		yield return new WaitForSeconds(5);
		
		StartCoroutine(FadeOut());
		yield return new WaitForSeconds(1);
		StartCoroutine(SelectScene());
	}
	
	public virtual IEnumerator  PlayScene4 (){
		transform.position = new Vector3(130,4,820);
		Instantiate(topaz, new Vector3(123.5f,6.5f,800), Quaternion.identity);
		yield return new WaitForSeconds(2);
		StartCoroutine(FadeIn());
		yield return new WaitForSeconds(1);
		
		// Bombs here start at x 115, left of the view that spans 121 to 139.
		clone = (Transform)Instantiate(bomb, new Vector3(115, 6, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(11.1f, -6, 0);
		yield return new WaitForSeconds(3);
		
		((Magnet)(GameObject.Find("magnet_prefab(Clone)").GetComponent(typeof(Magnet)))).Activate();
		
		// The magnet is found by the name Unity gives an instantiated copy of magnet_prefab. This
		// class never spawns it, so if no such object exists, Find returns null and the Activate
		// call above throws.
		yield return new WaitForSeconds(1);
		clone = (Transform)Instantiate(bomb, new Vector3(115, 6, 800), Quaternion.Euler(0,0,0));
		clone.rigidbody.velocity = new Vector3(11.1f, -6, 0);
		yield return new WaitForSeconds(4);
		
		((Magnet)(GameObject.Find("magnet_prefab(Clone)").GetComponent(typeof(Magnet)))).Deactivate();
		
		yield return new WaitForSeconds(3);
		StartCoroutine(FadeOut());
		yield return new WaitForSeconds(1);
		StartCoroutine(SelectScene());
	}
	
	public virtual IEnumerator  FadeIn (){
		// Counts fade down by frame time, so starting from 1 the overlay clears in about one
		// second. When fade is already 0, as in the first scene, the loop is skipped.
		while (fade > 0){
			fade -= Time.deltaTime;
			yield return null;
		}
		// Clamps the last step's undershoot; for example, 0.01 minus a 0.016 frame would leave
		// -0.006.
		fade = 0;
	}

	public virtual IEnumerator  FadeOut (){
		while (fade < 1){
			fade += Time.deltaTime;
			yield return null;
		}
		// Clamps FadeOut's overshoot to exactly 1 in the same way.
		fade = 1;
	}
	
	public virtual void  Update (){
		if (increasing){
			// Uses real time instead of Time.deltaTime so the blink keeps its pace regardless of
			// Time.timeScale. At 80 units per second, a rise from 30 to 100 takes 0.875 s. The
			// guard skips frames in which no time has passed.
			if(Time.realtimeSinceStartup > lastFrameTime){
				flash += 80 * (Time.realtimeSinceStartup - lastFrameTime);
				lastFrameTime = Time.realtimeSinceStartup;
			}
			// flash can pass 100 or 30 by up to one frame's step before the direction flips.
			if (flash >= 100)
				increasing = false;
		} else {
		 	if(Time.realtimeSinceStartup > lastFrameTime){
				flash -= 80 * (Time.realtimeSinceStartup - lastFrameTime);
				lastFrameTime = Time.realtimeSinceStartup;
			}
			if (flash <= 30)
				increasing = true;
		}
	}
	
	public virtual void  OnGUI (){
		// GUI.color applies to every later GUI call, so its alpha is set before each group and
		// reset to 1 afterwards.
		float alpha = fade;
		Color guiColor =  GUI.color;
		guiColor.a = alpha;
		GUI.color = guiColor;
		
		// Drawn first so the title and buttons render on top of it and stay visible while the
		// overlay hides the demo.
		GUI.Box (new Rect (0,0,Screen.width,Screen.height), "", fadeGUI);
		alpha = 1;
		//Title
		guiColor  =  GUI.color;
		guiColor.a = alpha;
		GUI.color = guiColor;
		// All rectangles scale with Screen.height only; at 1080 px the title box sits at 54, 54
		// and measures 972 by 324.
		GUI.Box (new Rect ((Screen.height * 0.05f), (Screen.height * 0.05f), (Screen.height * 0.9f), (Screen.height * 0.3f)), "", titleGUI);
		GUI.Box (new Rect ((Screen.height * 0.65f), (Screen.height * 0.2f), (Screen.height * 0.35f), (Screen.height * 0.15f)), "", demoGUI);
		
		//if this is the first run new that is the only option
		if (PlayerPrefs.GetInt("first_run", 0) == 0){
			// A missing PlayerPrefs key reads as 0, so the New Game button shows and blinks until
			// first_run is set.
			alpha = flash * 0.01f;
			guiColor  =  GUI.color;
			guiColor.a = alpha;
			GUI.color = guiColor;
			// At 1080 px this button sits at 129.6, 399.6 and measures 432 by 81; each lower
			// button steps down by 0.1 of the height, which is 108 px.
			if (GUI.Button(new Rect((Screen.height * 0.12f), (Screen.height * 0.37f), (Screen.height * 0.4f), (Screen.height * 0.075f)), "", newGameGUI)){
				PlayerPrefs.SetInt("first_run", 1);
				Application.LoadLevel("Green Gulch");
			}
			alpha = 1;
			guiColor  =  GUI.color;
			guiColor.a = alpha;
			GUI.color = guiColor;
		}else{
			// Loads the level name stored under demo_Continue_level, or Green Gulch when nothing
			// was saved.
			if (GUI.Button(new Rect((Screen.height * 0.12f), (Screen.height * 0.37f), (Screen.height * 0.4f), (Screen.height * 0.075f)), "", continueGameGUI))
				Application.LoadLevel(PlayerPrefs.GetString("demo_Continue_level",  "Green Gulch"));
		}
		// Setting first_run here also means that returning to this menu shows Continue instead of
		// New Game.
		if (GUI.Button(new Rect((Screen.height * 0.12f), (Screen.height * 0.47f), (Screen.height * 0.4f), (Screen.height * 0.075f)), "", loadGameGUI)){
			//DEBUG Skips first cutscene debug related
			PlayerPrefs.SetInt("first_run", 1);
			Application.LoadLevel("level_select");
		}
		if (GUI.Button(new Rect((Screen.height * 0.12f), (Screen.height * 0.57f), (Screen.height * 0.4f), (Screen.height * 0.075f)), "", optionsGUI))
			Application.LoadLevel("options_menu");
		if (GUI.Button(new Rect((Screen.height * 0.12f), (Screen.height * 0.67f), (Screen.height * 0.4f), (Screen.height * 0.075f)), "", exitGUI))
			Application.Quit();
	}
}
