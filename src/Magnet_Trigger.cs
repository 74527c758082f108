/*
 * A trigger volume that, while magnet_active is set, grabs one overlapping Bomb-tagged collider,
 * parents it to the magnet and flags it on_magnet. HoldBomb then pushes it each frame until the
 * bomb is dropped or the trigger turns off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Magnet_Trigger : MonoBehaviour
{
	public bool magnet_active;

	public bool repulse;

	public GameObject holding_bomb;

	private Game_Manager manager;

	public AudioClip grab_sound;

	public float non_exponential_gain;

	public float exponential_gain;

	public float exponent;

	public Magnet_Trigger()
	{
		// With these defaults the repulse push is 10 * (0.9 / d)^2, giving 10 at distance 0.9 and
		// 2.5 at 1.8.
		non_exponential_gain = 10f;
		exponential_gain = 0.9f;
		exponent = 2f;
	}

	public virtual void Start()
	{
		manager = (Game_Manager)GameObject.FindWithTag("Manager").GetComponent(typeof(Game_Manager));
		magnet_active = false;
		holding_bomb = null;
	}

	public virtual void OnTriggerStay(Collider trigger)
	{
		// holding_bomb must be empty, so only one bomb is held at a time and HoldBomb starts once
		// per grab.
		if (magnet_active && trigger.tag == "Bomb" && holding_bomb == null)
		{
			holding_bomb = trigger.gameObject;
			holding_bomb.transform.parent = this.transform.parent;
			((Bomb_Default)holding_bomb.GetComponent(typeof(Bomb_Default))).on_magnet = true;
			StartCoroutine(HoldBomb());
			AudioSource.PlayClipAtPoint(grab_sound, manager.gameObject.transform.position + Vector3.Normalize(this.transform.position - manager.gameObject.transform.position), PlayerPrefs.GetFloat("SFX_Volume", 1f));
		}
	}

	public virtual void OnTriggerExit(Collider trigger)
	{
		// Leaving the trigger frees the bomb only in repulse mode; an attracted bomb stays held.
		if (repulse && trigger.gameObject == holding_bomb)
		{
			((Bomb_Default)holding_bomb.GetComponent(typeof(Bomb_Default))).on_magnet = false;
			holding_bomb.transform.parent = null;
			holding_bomb = null;
		}
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator ClickWait(bool prev)
	{
		while (Input.GetMouseButton(0) || Input.GetMouseButton(1))
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.3f);
		magnet_active = prev;
	}

	public virtual void Release()
	{
		if (holding_bomb != null)
		{
			((Bomb_Default)holding_bomb.GetComponent(typeof(Bomb_Default))).on_magnet = false;
			holding_bomb.transform.parent = null;
			holding_bomb = null;
		}
		magnet_active = false;
		repulse = false;
		// This stops HoldBomb and any pending ClickWait, so that ClickWait cannot re-enable the
		// trigger afterward.
		this.StopAllCoroutines();
	}

	public virtual void ClickRelease()
	{
		if (holding_bomb != null)
		{
			((Bomb_Default)holding_bomb.GetComponent(typeof(Bomb_Default))).on_magnet = false;
			holding_bomb.transform.parent = null;
			holding_bomb = null;
		}
		// The argument is read before the next line clears the flag. ClickWait therefore restores
		// the earlier state once both buttons are up and 0.3 seconds have passed.
		StartCoroutine(ClickWait(magnet_active));
		magnet_active = false;
	}

	public virtual IEnumerator HoldBomb()
	{
		while (magnet_active)
		{
			if (holding_bomb != null)
			{
				if (repulse)
				{
					holding_bomb.rigidbody.AddForce(non_exponential_gain * Mathf.Pow(exponential_gain / (holding_bomb.transform.position - this.transform.parent.transform.position).magnitude, exponent) * (holding_bomb.transform.position - this.transform.parent.transform.position).normalized);
				}
				else
				{
					// A damped spring toward the midpoint of the trigger and its parent, in x and
					// y only: force = timeScale * (20 * offset - velocity). For example, a resting
					// bomb 0.1 below that point gets an upward force of 2 at timeScale 1.
					holding_bomb.rigidbody.AddForce(Time.timeScale * new Vector3(holding_bomb.rigidbody.velocity.x * -1f + 20f * (this.transform.position.x - 0.5f * (this.transform.position.x - this.transform.parent.position.x) - holding_bomb.transform.position.x), holding_bomb.rigidbody.velocity.y * -1f + 20f * (this.transform.position.y - 0.5f * (this.transform.position.y - this.transform.parent.position.y) - holding_bomb.transform.position.y), 0f));
				}
			}
			else
			{
				yield break;
			}
			yield return null;
		}
		holding_bomb = null;
	}
}
