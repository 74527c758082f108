/*
 * Shows a splash image and slides a gradient across it, then loads scene 1. The coroutine moves
 * grad_slide and OnGUI draws from it each frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SplashScreen : MonoBehaviour {
	
	public GUIStyle Splash;
	public GUIStyle Gradient;
	public GUIStyle Bg;
	
	private float grad_slide;
	
	public void  Start () {
		audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1);
		StartCoroutine("AnimateGradient");
		
	}
	
	public IEnumerator AnimateGradient (){
		
		// Starts an eighth of the screen width to the left of the image.
		grad_slide = -1*Screen.width*0.125f;
		
		yield return new WaitForSeconds(0.5f);
		
		while(grad_slide < Screen.height*3) {
			// Moves 0.75 screen heights per second; on a 1920×1080 screen it goes from -240 to
			// 3240 in about 4.3 seconds.
			grad_slide += 0.75f*Screen.height*Time.deltaTime;
			yield return null;
		}
		
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(1);
		
		
	}
	
	public void  OnGUI () {
		
		GUI.Box(new Rect(0,0,Screen.width,Screen.height),"",Bg);
		
		// The image is drawn at 1.778 times the screen height wide, a 16:9 box centred
		// horizontally.
		GUI.Box(new Rect(Screen.width*0.5f - 0.5f*Screen.height*1.778f,0,Screen.height*1.778f,Screen.height),"",Splash);
		GUI.Box(new Rect(Screen.width*0.5f - 0.5f*Screen.height*1.778f + grad_slide,0,Screen.height*1.778f,Screen.height),"",Gradient);
		
		// Rotating the GUI 180° about the centre makes the second gradient move opposite to the
		// first.
		GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width*0.5f,Screen.height*0.5f));
		
		GUI.Box(new Rect(Screen.width*0.5f + Screen.height*1.778f - grad_slide,0,Screen.height*1.778f,Screen.height),"",Gradient);
		
	}
}
