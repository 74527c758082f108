/*
 * Plays a random ambient clip through the attached audio source at random intervals, forever, with
 * volume read once from the saved SFX setting.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ambient_Sound : MonoBehaviour
{
	public AudioClip[] ambient_sounds;
	public float min_ambient_time;
	public float max_ambient_time;

	
	public virtual void Start () {
		audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1.0f);
		StartCoroutine(AmbientSound());
	}
	
	public virtual IEnumerator AmbientSound () {
		while (true) {
			// Float Random.Range includes both ends.
			var waitTime = Random.Range(min_ambient_time, max_ambient_time);
			yield return new WaitForSeconds(waitTime);
			audio.PlayOneShot(ambient_sounds[Random.Range(0, ambient_sounds.Length)]);
		}
	}
	
	
}
