/*
 * Forever waits a random time between min_time and max_time, then spawns effect and plays one
 * random clip.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RandomParticles : MonoBehaviour {
	
	public Transform effect;
	public float min_time;
	public float max_time;
	public AudioClip[] sounds;
	
	public IEnumerator Start () {
		while(true) {
			float rate = Random.Range(min_time, max_time);
			yield return new WaitForSeconds(rate);
			Instantiate(effect,transform.position,Quaternion.identity);
			// Needs an AudioSource on this object and at least one clip.
			audio.PlayOneShot(sounds[Random.Range(0, sounds.Length)]);
		}
		
	}
	
	
}
