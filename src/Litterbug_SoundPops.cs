/*
 * Plays a random clip from pop through this object's audio source on each particle collision.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Litterbug_SoundPops : MonoBehaviour
{
	public AudioClip[] pop;

	public virtual void OnParticleCollision(GameObject other)
	{
		audio.PlayOneShot(pop[UnityEngine.Random.Range(0, pop.Length)]);
	}
}
