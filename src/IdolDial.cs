/*
 * Moves the hands according to how far the dial has been turned. HandControl samples the dial's z
 * angle every 0.1 seconds into a running total that decays at drop_rate per second. Update eases
 * the hands toward a height computed from that total and plays sounds as they move.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IdolDial : MonoBehaviour {
	
	public Transform dial;
	public Transform hands;
	
	public float hands_max;
	public float drop_rate = 50;
	public float rise_rate;
	public float rise_exponent;
	public float smooth_rate;
	
	private float hands_min;
	private float dial_turn_total;
	private float last_z;
	private float last_y;
	
	private bool budge;
	public Transform local_audio;
	public AudioClip[] budge_sounds;
	public AudioClip slide_sound;
	public AudioClip dial_sound;
	
	public virtual void Start () {
		hands_min = hands.position.y;
		dial_turn_total = 0;
		StartCoroutine(HandControl());
		audio.clip = dial_sound;
		audio.Play();
		hands.audio.clip = slide_sound;
		hands.audio.Play();
		budge = false;
	}
	
	public virtual IEnumerator HandControl () {
		while (true) {
			// Unwraps a step across 0/360: last 350 and current 10 differ by 340, so last becomes
			// -10 and the step counts as -20 instead of 340.
			if (Mathf.Abs(last_z - transform.eulerAngles.z) > 180) {
				if (last_z > transform.eulerAngles.z)
					last_z -= 360;
				else
					last_z += 360;
			}
			
			dial_turn_total += (last_z - transform.eulerAngles.z);
			// Applied on each 0.1-second tick, so drop_rate is per second: the default 50 removes
			// 5 per tick.
			dial_turn_total -= drop_rate*0.1f;
			
			if (dial_turn_total < 0) {
				dial_turn_total = 0;
			} else if (hands_min - rise_rate*Mathf.Pow(dial_turn_total, rise_exponent) < -1) {
				dial_turn_total -= (last_z - transform.eulerAngles.z);
			}
			
			last_z = transform.eulerAngles.z;
			
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public virtual void Update () {
		last_y = hands.position.y;
		Vector3 position = hands.position;
		position.y = Mathf.Lerp(hands.position.y, hands_min - rise_rate*Mathf.Pow(dial_turn_total, rise_exponent), Time.deltaTime*smooth_rate);
		hands.position = position;
		// The budge sound plays once when the frame's movement, scaled by 50, exceeds 0.2. It is
		// re-armed only after the movement falls below 0.05, so jitter near one threshold does not
		// retrigger it.
		if (Mathf.Abs(50*(last_y - hands.position.y)) > 0.2f) {
			if (!budge) {
				budge = true;
				Transform obj = (Transform) Instantiate(local_audio, hands.transform.position, Quaternion.identity);
				obj.audio.clip = budge_sounds[Random.Range(0, budge_sounds.Length)];
				obj.audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1f);
				obj.audio.Play();
				((Time_Destruct) obj.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(obj.audio.clip.length);
			}
		} else if (Mathf.Abs(50*(last_y - hands.position.y)) < 0.05f) {
			budge = false;
		}
		audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1f)*Mathf.Abs(rigidbody.angularVelocity.z);
		hands.audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1f)*Mathf.Abs(50*(last_y - hands.position.y));
	}
}
