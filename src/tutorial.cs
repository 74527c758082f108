/*
 * Runs a step-by-step in-game tutorial drawn with Unity's immediate-mode GUI. The integer stage
 * picks which window OnGUI draws each frame. TutorialSequence holds at each stage until a Continue
 * button sets confirm, and WaitForConfirmation then clears that flag and moves stage up by one.
 * Some stages start watcher coroutines that poll the scene (Tool-tagged objects, the Ore count,
 * the manager's game state) and set the sub-stage flags, which decide when those stage windows
 * change their hint or show their Continue button. A stored "tutorial" preference decides in Start
 * whether the tutorial runs or the object removes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class tutorial : MonoBehaviour
{
    /// <summary>
    /// Set to true by a window's Continue button during OnGUI. It is read and reset by
    /// WaitForConfirmation, so each press advances exactly one stage.
    /// </summary>
    private bool confirm;
    /// <summary>
    /// 0 draws nothing and 1 to 9 select a window in OnGUI. The same value is passed as the GUI
    /// window ID.
    /// </summary>
    private int stage;
	/// <summary>
	/// Set only by the watcher coroutines. In stage 4 it marks that a tool exists, and in stages 5
	/// and 8 it unlocks the Continue button. Those buttons clear it again, so the next stage starts
	/// with it false.
	/// </summary>
	private bool subStageConfirm1;
	/// <summary>
	/// Set by CheckRampRotation. In stage 4 it switches to the phase that shows the Continue
	/// button.
	/// </summary>
	private bool subStageConfirm2;
	/// <summary>
	/// Body text for the stage windows. These fields are public, so Unity serializes them and they
	/// can be set in the Inspector.
	/// </summary>
	public String introTextbox;
	public String oreTextbox;
	public String dispenserTextbox;
	public String hud1Textbox;
	public String hud2Textbox;
	public String hud3Textbox;
	public String toolsTextbox;
	public String hud4Textbox;
	public String toolMovementTextbox;
	public String breakOreTextbox;
	public String endTutorialTextbox;
	/// <summary>
	/// The buttons are drawn with empty captions, so their whole look comes from these styles.
	/// </summary>
	public GUIStyle nullStyle;
	public GUIStyle introPlate;
	public GUIStyle introText;
	public GUIStyle introExit;
	public GUIStyle introContinue;
	public GUIStyle oreCircle;
	public GUIStyle blueText;
	public GUIStyle blueContinue;
	public GUIStyle hudRight;
	public GUIStyle hudLeft;
	public GUIStyle genericBox;
	public GUIStyle outroPlate;
	public GUIStyle outroRestart;
	public GUIStyle outroEndtut;
	/// <summary>
	/// Screen positions of every Ore-tagged object. WorldToScreenPoint measures y from the bottom
	/// while GUI measures from the top, which is why drawing uses Screen.height minus y.
	/// </summary>
	private Vector2[] temp_anchor;
    private Game_Manager manager;

	public virtual void Start() {
		// If no object carries the Manager tag, FindWithTag returns null and this line throws.
		manager = (Game_Manager) GameObject.FindWithTag("Manager").GetComponent(typeof(Game_Manager));
		confirm = false;
		subStageConfirm1 = false;
		subStageConfirm2 = false;
		stage = 0;
		// The default of 1 means a player with no saved key gets the tutorial. The stage 1 exit
		// button writes 0, so on later loads the object is destroyed here instead.
		if (PlayerPrefs.GetInt("tutorial", 1) == 1) {
			stage = 1;
			StartCoroutine(TutorialSequence());
		}
		else {
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Update() {}

	public virtual void nullWindow() {}

	public virtual void OnGUI() {
		GUI.depth = 2;
		if (stage == 1) {
			// Stages 1 and 9 use a centred plate sized only from screen height. At 1920x1080 the
			// window is 864x432 at (528, 324). The other stages cover the whole screen, so their
			// contents can use screen coordinates directly.
			GUI.Window(stage, new Rect((Screen.width * 0.5f) - (Screen.height * 0.4f), (Screen.height * 0.5f) - (Screen.height * 0.2f), (Screen.height * 0.8f), (Screen.height * 0.4f)), Stage1Window, string.Empty, nullStyle);
		}
		else if (stage == 2) {
			GUI.Window(stage, new Rect(0, 0, Screen.width, Screen.height), Stage2Window, string.Empty, nullStyle);
		}
		else if (stage == 3) {
			GUI.Window(stage, new Rect(0, 0, Screen.width, Screen.height), Stage3Window, string.Empty, nullStyle);
		}
		else if (stage == 4) {
			GUI.Window(stage, new Rect(0, 0, Screen.width, Screen.height), Stage4Window, string.Empty, nullStyle);
		}
		else if (stage == 5) {
			GUI.Window(stage, new Rect(0, 0, Screen.width, Screen.height), Stage5Window, string.Empty, nullStyle);
		}
		else if (stage == 6) {
			GUI.Window(stage, new Rect(0, 0, Screen.width, Screen.height), Stage6Window, string.Empty, nullStyle);
		}
		else if (stage == 7) {
			GUI.Window(stage, new Rect(0, 0, Screen.width, Screen.height), Stage7Window, string.Empty, nullStyle);
		}
		else if (stage == 8) {
			GUI.Window(stage, new Rect(0, 0, Screen.width, Screen.height), Stage8Window, string.Empty, nullStyle);
		}
		else if (stage == 9) {
			GUI.Window(stage, new Rect((Screen.width * 0.5f) - (Screen.height * 0.4f), (Screen.height * 0.5f) - (Screen.height * 0.2f), (Screen.height * 0.8f), (Screen.height * 0.4f)), Stage9Window, string.Empty, nullStyle);
		}
	}

	/// <summary>
	/// Yields one frame at a time until confirm is set. Because it then advances stage by exactly
	/// one, each while loop in TutorialSequence runs its body once.
	/// </summary>
	public virtual IEnumerator WaitForConfirmation() {
		while (!(this.confirm)) {
			yield return null;
		}
		this.confirm = false;
		++this.stage;
	}

	public virtual bool CheckKey(KeyCode c) {
		return Input.GetKeyDown(c) ? true : false;
	}

	/// <summary>
	/// Watchers are started just as their stage begins, so they only look at the scene once the
	/// player has reached that step.
	/// </summary>
	public virtual IEnumerator TutorialSequence() {
		Debug.Log("Moving to stage 1");
		while (this.stage == 1) {
			yield return StartCoroutine(WaitForConfirmation());
		}
		Debug.Log("Moving to stage 2");
		while (this.stage == 2) {
			GameObject[] ore = GameObject.FindGameObjectsWithTag("Ore");
			temp_anchor = new Vector2[ore.Length];
			{
				int i = 0;
				while (i < ore.Length) {
					temp_anchor[i] = Camera.main.WorldToScreenPoint(ore[i].transform.position);
					++i;
				}
			}
			yield return StartCoroutine(WaitForConfirmation());
		}
		Debug.Log("Moving to stage 3");
		while (this.stage == 3) {
			yield return StartCoroutine(WaitForConfirmation());
		}
		Debug.Log("Moving to stage 4");
		StartCoroutine(CheckRampSpawn());
		while (this.stage == 4) {
			yield return StartCoroutine(WaitForConfirmation());
		}
		Debug.Log("Moving to stage 5");
		StartCoroutine(CheckOre());
		while (this.stage == 5) {
			yield return StartCoroutine(WaitForConfirmation());
		}
		Debug.Log("Moving to stage 6");
		while (this.stage == 6) {
			yield return StartCoroutine(WaitForConfirmation());
		}
		Debug.Log("Moving to stage 7");
		while (this.stage == 7) {
			yield return StartCoroutine(WaitForConfirmation());
		}
		Debug.Log("Moving to stage 8");
		StartCoroutine(CheckGameState());
		while (this.stage == 8) {
			yield return StartCoroutine(WaitForConfirmation());
		}
		Debug.Log("Moving to stage 9");
		while (this.stage == 9) {
			yield return StartCoroutine(WaitForConfirmation());
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Stage1Window(int windowID) {
		GUI.depth = 2;
		// Font size follows screen height. At 1080 px, 21.6 truncates to 21.
		introText.fontSize = (int)(Screen.height * 0.02f);
		GUI.Box(new Rect(0, 0, (Screen.height * 0.8f), (Screen.height * 0.4f)), string.Empty, introPlate);
		GUI.Box(new Rect((Screen.height * 0.05f), (Screen.height * 0.09f), (Screen.height * 0.7f), (Screen.height * 0.2f)), this.introTextbox, introText);
		if (GUI.Button(new Rect((Screen.height*0.05f), (Screen.height*0.31f), (Screen.height*0.3f), (Screen.height*0.07f)), string.Empty, introExit)) {
			// Destroy takes effect at the end of the frame, so the rest of this window call still
			// runs. Destroying the object also stops the coroutines running on this component.
			PlayerPrefs.SetInt("tutorial", 0);
			UnityEngine.Object.Destroy(gameObject);
		}
		if (GUI.Button(new Rect((Screen.height*0.45f), (Screen.height*0.31f), (Screen.height*0.3f), (Screen.height*0.07f)), string.Empty, introContinue)) {
			this.confirm = true;
		}
	}

	public virtual void Stage2Window(int windowID) {
		GUI.depth = 2;
		// Recomputed on every GUI pass so the circles follow ore that moves.
		GameObject[] ore = GameObject.FindGameObjectsWithTag("Ore");
		temp_anchor = new Vector2[ore.Length];
		{
			int i = 0;
			while (i < ore.Length) {
				temp_anchor[i] = Camera.main.WorldToScreenPoint(ore[i].transform.position);
				++i;
			}
		}
		// Pixel width of one world unit at depth 800. It projects the point one unit to the right
		// of the screen's left edge; for example, if the left edge maps to world x = -10, the
		// point x = -9 is projected and its screen x gives the pixels per unit.
		float orePKscale = Camera.main.WorldToScreenPoint(new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 800)).x + 1, 0, 800)).x;
		// At 1080 px this is 118.8, giving a blueText font size of 23.
		float buttonScale = Screen.height * 0.11f;
		blueText.fontSize = (int)(buttonScale * 0.2f);
		{
			int j = 0;
			while (j < temp_anchor.Length) {
				// One-unit circle centred on each ore, with y flipped into GUI space.
				GUI.Box(new Rect(temp_anchor[j].x - (0.5f * orePKscale), Screen.height - temp_anchor[j].y - (0.5f * orePKscale), 1 * orePKscale, 1 * orePKscale), string.Empty, oreCircle);
				++j;
			}
		}
		// The text box hangs just below the first ore found. With no Ore-tagged objects in the
		// scene, index 0 throws.
		GUI.Box(new Rect(temp_anchor[0].x - (2*orePKscale), Screen.height - temp_anchor[0].y + (0.5f * orePKscale), (3*buttonScale), (1.65f*buttonScale)), this.oreTextbox, blueText);
		if (GUI.Button(new Rect(temp_anchor[0].x - (2*orePKscale) + (0.5f * buttonScale), Screen.height - temp_anchor[0].y + (0.5f * orePKscale) + (1.25f*buttonScale), (2*buttonScale), (0.5f*buttonScale)), string.Empty, blueContinue)) {
			this.confirm = true;
		}
	}

	public virtual void Stage3Window(int windowID) {
		GUI.depth = 2;
		// Looked up by name every frame. If no object is named Dispenser, the next line throws.
		GameObject dispenser = GameObject.Find("Dispenser");
		Vector3 dispenserPK = Camera.main.WorldToScreenPoint(dispenser.transform.position);
		float orePKscale = Camera.main.WorldToScreenPoint(new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 800)).x + 1, 0, 800)).x;
		float buttonScale = Screen.height * 0.11f;
		blueText.fontSize = (int)(buttonScale * 0.2f);
		GUI.Box(new Rect(dispenserPK.x - (0.7f * orePKscale), Screen.height - dispenserPK.y - (0.6f * orePKscale), (orePKscale*1.4f), (orePKscale*1.4f)), string.Empty, oreCircle);
		GUI.Box(new Rect(dispenserPK.x + (1.1f*orePKscale), Screen.height - dispenserPK.y - (0.2f * orePKscale), (3.4f*buttonScale), (2.2f*buttonScale)), this.dispenserTextbox, blueText);
		if (GUI.Button(new Rect(dispenserPK.x + (1.1f*orePKscale) + (0.7f * buttonScale), Screen.height - dispenserPK.y - (0.2f * orePKscale) + (2 * buttonScale), (2*buttonScale), (0.5f*buttonScale)), string.Empty, blueContinue)) {
			this.confirm = true;
		}
	}

	public virtual void Stage6Window(int windowID) {
		GUI.depth = 2;
		blueText.fontSize = (int)(Screen.height * 0.02f);
		// Event.current.mousePosition is window-relative, but this window sits at (0, 0) and fills
		// the screen, so it matches screen coordinates. While the pointer is over this strip the
		// hudRight overlay is not drawn.
		Rect isHoverButtons = new Rect(Screen.width*0.825f - Screen.height*0.1f, Screen.height - Screen.height*0.1f, Screen.height*0.2f, Screen.height*0.1f);
		if (isHoverButtons.Contains(Event.current.mousePosition)) {
		}
		else {
			// The overlay is 16:9 of screen height, shifted so that 82.5% of its width lands on
			// 82.5% of the screen width. On a 16:9 screen x is 0.
			GUI.Box(new Rect(Screen.width*0.825f - Screen.height*0.825f * 16 / 9, 0, Screen.height * 16 / 9, Screen.height), string.Empty, hudRight);
		}
		GUI.Box(new Rect(Screen.width*0.825f - Screen.height*0.4f, Screen.height - Screen.height * 0.41f, Screen.height*0.4f, Screen.height*0.22f), this.hud1Textbox, blueText);
		if (GUI.Button(new Rect(Screen.width*0.825f - Screen.height*0.35f, Screen.height-Screen.height*0.22f, Screen.height*0.3f, Screen.height*0.05f), string.Empty, blueContinue)) {
			this.confirm = true;
		}
	}

	public virtual void Stage7Window(int windowID) {
		GUI.depth = 2;
		blueText.fontSize = (int)(Screen.height * 0.02f);
		GUI.Box(new Rect(0, 0, Screen.height * 16 / 9, Screen.height), string.Empty, hudLeft);
		GUI.Box(new Rect(0 + Screen.height*0.2f, Screen.height - Screen.height*0.7f, Screen.height*0.5f, Screen.height*0.25f), this.hud2Textbox, blueText);
		if (GUI.Button(new Rect(0 + Screen.height*0.3f, Screen.height-Screen.height*0.48f, Screen.height*0.3f, Screen.height*0.05f), string.Empty, blueContinue)) {
			this.confirm = true;
		}
	}

	public virtual void Stage8Window(int windowID) {
		GUI.depth = 2;
		blueText.fontSize = (int)(Screen.height * 0.02f);
		GUI.Box(new Rect(0 + Screen.height*0.85f, Screen.height - Screen.height*0.7f, Screen.height*0.4f, Screen.height*0.3f), this.hud3Textbox, blueText);
		// Short-circuit evaluation means the button is not drawn at all until CheckGameState sets
		// subStageConfirm1.
		if (subStageConfirm1 && GUI.Button(new Rect(0 + Screen.height*0.9f, Screen.height-Screen.height*0.425f, Screen.height*0.3f, Screen.height*0.05f), string.Empty, blueContinue)) {
			subStageConfirm1 = false;
			subStageConfirm2 = false;
			this.confirm = true;
		}
	}

	public virtual void Stage4Window(int windowID) {
		GUI.depth = 2;
		// A fixed world point is projected here, not the position of any object.
		Vector3 toolMenuPK = Camera.main.WorldToScreenPoint(new Vector3(5.5f, 3f, 800));
		float orePKscale = Camera.main.WorldToScreenPoint(new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 800)).x + 1, 0, 800)).x;
		float buttonScale = Screen.height * 0.11f;
		blueText.fontSize = (int)(buttonScale * 0.2f);
		// There are three phases: no Tool-tagged object yet, a tool found, and that tool's z scale
		// at or below zero.
		if (!subStageConfirm1) {
			GUI.Box(new Rect(toolMenuPK.x, Screen.height-toolMenuPK.y, 0.5f*orePKscale, 0.5f*orePKscale), string.Empty, genericBox);
			GUI.Box(new Rect(toolMenuPK.x+1*orePKscale, Screen.height-toolMenuPK.y-1*orePKscale, 3*buttonScale, 2.25f*buttonScale), this.toolsTextbox, blueText);
		}
		else if (!subStageConfirm2) {
			GUI.Box(new Rect(toolMenuPK.x+2*orePKscale, Screen.height-toolMenuPK.y-2*orePKscale, 3*buttonScale, 2.6f*buttonScale), this.toolMovementTextbox, blueText);
			GUI.Box(new Rect(toolMenuPK.x-0.5f*orePKscale, Screen.height-toolMenuPK.y, 1*orePKscale, 0.5f*orePKscale), string.Empty, genericBox);
		}
		else {
			GUI.Box(new Rect(toolMenuPK.x+2*orePKscale, Screen.height-toolMenuPK.y-2*orePKscale, 3*buttonScale, 2.6f*buttonScale), this.toolMovementTextbox, blueText);
			// Both flags are cleared so stage 5 starts gated. CheckOre then sets subStageConfirm1
			// again.
			if (GUI.Button(new Rect(toolMenuPK.x+2*orePKscale + (0.2f*buttonScale), Screen.height-toolMenuPK.y-2*orePKscale + (2.35f*buttonScale), 2.6f*buttonScale, 0.6f*buttonScale), string.Empty, blueContinue)) {
				this.confirm = true;
				subStageConfirm1 = false;
				subStageConfirm2 = false;
			}
		}
	}

	public virtual void Stage5Window(int windowID) {
		GUI.depth = 2;
		blueText.fontSize = (int)(Screen.height * 0.02f);
		GUI.Box(new Rect(0 + Screen.height*0.25f, Screen.height - Screen.height*0.3f, Screen.height*0.45f, Screen.height*0.15f), this.breakOreTextbox, blueText);
		if (subStageConfirm1 && GUI.Button(new Rect(0 + Screen.height*0.3f, Screen.height-Screen.height*0.175f, Screen.height*0.3f, Screen.height*0.05f), string.Empty, blueContinue)) {
			subStageConfirm1 = false;
			subStageConfirm2 = false;
			this.confirm = true;
		}
	}

	public virtual void Stage9Window(int windowID) {
		GUI.depth = 2;
		introText.fontSize = (int)(Screen.height * 0.02f);
		GUI.Box(new Rect(0, 0, (Screen.height * 0.8f), (Screen.height * 0.4f)), string.Empty, outroPlate);
		GUI.Box(new Rect((Screen.height * 0.05f), (Screen.height * 0.09f), (Screen.height * 0.7f), (Screen.height * 0.2f)), this.endTutorialTextbox, introText);
		if (GUI.Button(new Rect((Screen.height*0.05f), (Screen.height*0.31f), (Screen.height*0.3f), (Screen.height*0.07f)), string.Empty, outroRestart)) {
			// Reloading the scene creates a fresh instance. The stored value is still 1, so the
			// tutorial starts over from stage 1.
			Application.LoadLevel(Application.loadedLevel);
		}
		if (GUI.Button(new Rect((Screen.height*0.45f), (Screen.height*0.31f), (Screen.height*0.3f), (Screen.height*0.07f)), string.Empty, outroEndtut)) {
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Stage10Window(int windowID) {}

	/// <summary>
	/// Started on entering stage 5. The check comes before the wait, so a board that is already
	/// cleared unlocks the button on the first pass.
	/// </summary>
	public virtual IEnumerator CheckOre() {
		bool wait = true;
		while (wait) {
			GameObject[] ores = GameObject.FindGameObjectsWithTag("Ore");
			// The ore-breaking step counts as done once at most one ore is left. The tag is
			// checked every half second.
			if (ores.Length <= 1) {
				subStageConfirm1 = true;
				wait = false;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Takes the first Tool-tagged object found, polling twice a second. It then starts
	/// CheckRampRotation by name, passing that object as its argument.
	/// </summary>
	public virtual IEnumerator CheckRampSpawn() {
		GameObject ramp = null;
			while(ramp == null) {
				GameObject[] tools = GameObject.FindGameObjectsWithTag("Tool");
				if (tools.Length > 0)
					ramp = tools[0];
				yield return new WaitForSeconds(0.5f);
		}
		subStageConfirm1 = true;
		StartCoroutine("CheckRampRotation", ramp);
	}

	public virtual IEnumerator CheckRampRotation(GameObject ramp) {
		// Waits until the z scale is zero or negative. For example, a scale going from 1 to -1
		// ends the wait on the next half-second poll.
		while(ramp.transform.localScale.z > 0)
				yield return new WaitForSeconds(0.5f);
		subStageConfirm2 = true;
	}

	public virtual IEnumerator CheckGameState() {
		// The state must reach 4 and only afterwards reach 1, so a 1 seen before any 4 does not
		// count. Polling every 0.1 s can miss a state that is held for less time than that.
		while (manager.gameState != 4) {
			yield return new WaitForSeconds(0.1f);
		}
		while (manager.gameState != 1) {
			yield return new WaitForSeconds(0.1f);
		}
		subStageConfirm1 = true;
	}
}
