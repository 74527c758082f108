/*
 * Plays one random impact clip on start; if playedimpact is already set, it stops the audio and
 * clears the flag instead.
 */
using UnityEngine;

[System.Serializable]
public class ImpactSFXArray : MonoBehaviour {
	
	public AudioClip[] impacts;
	public bool playedimpact;
	
	public virtual void Start () {
		if (!playedimpact) {
			// The integer Random.Range excludes its maximum, so indices run from 1 to the last
			// element.
			audio.PlayOneShot(impacts[Random.Range(1, impacts.Length)]);
			playedimpact = true;
		} else {
			audio.Stop();
			playedimpact = false;
		}
	}
}
