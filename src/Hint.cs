/*
 * Toggles a clickable hint between a beacon and its revealed content. Clicking opens the content,
 * records the active states of the hide_on_active objects and hides them, spawns the reveal effect
 * and shows next_hint. Clicking again restores the recorded states and reverses the rest. While
 * the content is open, TextScalar keeps it scaled to the camera zoom; Autofade can fade the
 * content out and then disable the parent.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Hint : MonoBehaviour {
	
	public GameObject beacon;
	public GameObject beacon_mouseover;
	public GameObject reveal;
	public GameObject content;
	public GameObject next_hint;
	
	public bool has_dependent;
	public GameObject dependent;
	
	public GameObject[] hide_on_active;
	private bool[] hidden_state;
	
	public virtual void Awake () {
		// Sized once here; OnMouseUpAsButton indexes it in step with hide_on_active.
		hidden_state = new bool[(hide_on_active.Length)];
	}
	
	public virtual void OnEnable () {
		// A hint whose dependent is unset or destroyed turns off its parent as soon as it is
		// enabled.
		if (has_dependent && (dependent == null)) {
			transform.parent.gameObject.SetActive(false);
		}
		content.SetActive(false);
		beacon.SetActive(true);
	}
	
	public virtual void OnDisable () {
		content.SetActive(false);
		beacon.SetActive(true);
		if (next_hint != null) {
			next_hint.SetActive(false);
		}
	}
	
	public virtual System.Collections.IEnumerator TextScalar () {
		while (content.activeSelf) {
			// Scale follows the orthographic size, so size 8 gives 2 and the text keeps its screen
			// size as the camera zooms. The loop ends once the content is hidden.
			content.transform.Find("scale_area").localScale = new Vector3(Camera.main.orthographicSize/4, Camera.main.orthographicSize/4, 1);
			yield return null;
		}
	}
	
	public virtual void OnMouseEnter () {
		if (!content.activeSelf) {
			beacon.SetActive(false);
			beacon_mouseover.SetActive(true);
			audio.Play();
		}
	}
	
	public virtual void OnMouseUpAsButton () {
		if (!content.activeSelf) {
			if (hide_on_active.Length > 0) {
				for (var i = 0; i < hide_on_active.Length; i++) {
					hidden_state[i] = hide_on_active[i].active;
					hide_on_active[i].SetActive(false);
				}
			}
			Instantiate(reveal, transform.position, Quaternion.identity);
			content.SetActive(true);
			beacon.SetActive(false);
			beacon_mouseover.SetActive(false);
			if (next_hint != null) {
				next_hint.SetActive(true);
			}
			StartCoroutine("TextScalar");
		}
		else {
			if (hide_on_active.Length > 0) {
				for (var j = 0; j < hide_on_active.Length; j++) {
					hide_on_active[j].SetActive(hidden_state[j]);
				}
			}
			content.SetActive(false);
			beacon.SetActive(true);
			if (next_hint != null) {
				next_hint.SetActive(false);
			}
			StopCoroutine("TextScalar");
		}
	}
	
	public virtual void OnMouseExit () {
		if (!content.activeSelf) {
			beacon.SetActive(true);
			beacon_mouseover.SetActive(false);
		}
	}
	
	public virtual System.Collections.IEnumerator Autofade () {
		float fade = 1;
		float lastframetime = 0;
		int i = 0;
		while (i < content.transform.childCount) {
			Color color = content.transform.GetChild(i).renderer.material.color;
			color.a = fade;
			content.transform.GetChild(i).renderer.material.color = color;
			i++;
		}
		// Alpha is held at 1 for two seconds, then set to 1 minus the seconds elapsed, so the fade
		// lasts about one second. The loop exits after a frame writes an alpha of zero or below.
		yield return new WaitForSeconds(2);
		lastframetime = 0;
		while (fade > 0) {
			fade = 1 - lastframetime;
			i = 0;
			while (i < content.transform.childCount) {
				Color color = content.transform.GetChild(i).renderer.material.color;
				color.a = fade;
				content.transform.GetChild(i).renderer.material.color = color;
				i++;
			}
			lastframetime += Time.deltaTime;
			yield return null;
		}
		content.SetActive(false);
		beacon.SetActive(true);
		transform.parent.gameObject.SetActive(false);
	}
}
