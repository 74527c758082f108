/*
 * Hides all assigned lights on start, then turns them on one by one with a random sound.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Activate_Lights : MonoBehaviour
{
	
	public GameObject[] lights;
	public float[] delays;
	public AudioClip[] light_sounds;
	
	private Game_Manager manager;
	
	public virtual void Start () {
		for (int i = 0; i < lights.Length; i++)
			lights[i].SetActive(false);
		StartCoroutine("ActivateLights");
	}
	
	public virtual IEnumerator ActivateLights () {
		for (int i = 0; i < lights.Length; i++) {
			// Waits run back to back, so delays of 1 and 2 light the second light at 3 seconds.
			yield return new WaitForSeconds(delays[i]);
			lights[i].SetActive(true);
			// The sound plays one unit from here, toward the light.
			AudioSource.PlayClipAtPoint(light_sounds[Random.Range(0, light_sounds.Length)],
					transform.position + Vector3.Normalize(lights[i].transform.position-transform.position),
					PlayerPrefs.GetFloat("SFX_Volume", 1.0f));
		}
	}
	
	
	public virtual void Update () {
	
	}
}
