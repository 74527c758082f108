/*
 * Every half second sets this object's AudioSource volume from the saved SFX volume plus
 * tweak_amount.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SFX_volume_checker : MonoBehaviour {
	
	public float tweak_amount;
	
	// Use this for initialization
	public void  Start () {
	 	StartCoroutine(Vol_Check());
	}
	
	public IEnumerator Vol_Check () {
		while(true){
		
		float vol = PlayerPrefs.GetFloat("SFX_Volume", 1);
		
		// A saved volume of zero mutes the source whatever tweak_amount is; otherwise 0.5 with a
		// tweak of 0.2 gives 0.7, clamped to [0, 1].
		if(vol <= 0) audio.volume = 0;
		else {
			vol += tweak_amount;
			if(vol >=1) vol = 1;
			else if(vol <= 0) vol = 0;
			
			audio.volume = vol;
		}
		yield return new WaitForSeconds(0.5f);
		}
	}
	
	// Update is called once per frame
	public void  Update () {
	}
}
