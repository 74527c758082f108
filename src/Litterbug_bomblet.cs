/*
 * A short-lived projectile that pops itself after fuse_time seconds or on its first qualifying
 * contact, spawning pop_fx with a random clip at the saved SFX volume. Start disables the
 * collider, and LightFuse turns it back on after 0.02 seconds before it starts Fuse, so fuse_time
 * counts from that point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Litterbug_bomblet : MonoBehaviour
{
	public float fuse_time;

	public AudioClip[] pop;

	private Game_Manager manager;

	public Transform pop_fx;

	public virtual void Start()
	{
		manager = GameObject.FindWithTag("Manager").GetComponent(typeof(Game_Manager)) as Game_Manager;
		collider.enabled = false;
		StartCoroutine("LightFuse");
	}

	private IEnumerator LightFuse()
	{
		yield return new WaitForSeconds(0.02f);
		collider.enabled = true;
		StartCoroutine("Fuse");
	}

	private IEnumerator Fuse()
	{
		yield return new WaitForSeconds(fuse_time);
		SelfDestruct();
	}

	public virtual void SelfDestruct()
	{
		Transform popEffect = (Transform)Instantiate(pop_fx, this.transform.position, Quaternion.identity);
		popEffect.audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1f);
		popEffect.audio.clip = pop[UnityEngine.Random.Range(0, pop.Length)];
		popEffect.audio.Play();
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void OnTriggerEnter(Collider collision)
	{
		if (collision.tag == "Ore")
		{
			// Destroy is deferred to the end of the frame, so the ore's component is still
			// reachable here after this bomblet's SelfDestruct.
			SelfDestruct();
			((Ore)collision.gameObject.GetComponent(typeof(Ore))).SelfDestruct();
		}
		else if (collision.transform.name == "WaterMask")
		{
			SelfDestruct();
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		// Contact with another spawned bomblet, matched by its clone name, does not pop it.
		if (collision.gameObject.name != "bomblet(Clone)")
		{
			SelfDestruct();
		}
	}
}
