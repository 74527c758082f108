/*
 * A bomb variant that bursts into a ring of bomblets. Start lights the fuse at once and registers
 * with Game_Manager. LightFuse starts Countdown, which calls SelfDestruct after Fuse_Time; with
 * fuseometer set, it also starts a ticking Timer, and Start runs a colour meter. SelfDestruct
 * plays the explosion sound, spawns the effect and bomblets, releases the trail and deregisters. A
 * collision with another bomb either detonates this one or lights its fuse, depending on
 * PriorityCheck, and every collision picks an impact sound by speed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Litterbug : Bomb_Default
{
	public Transform Bomblets;
	public AudioClip TimerSound;
	/// <summary>
	/// Number of bomblets spawned in an evenly spaced ring around the centre on detonation.
	/// </summary>
	public int number_of_bomblets = 16;
	/// <summary>
	/// Scales launch speed: each bomblet's velocity is 10 times this value times its 0.15 offset,
	/// so 8 gives 12 units per second.
	/// </summary>
	public float speed_of_bomblets = 8f;
	public bool fuseometer = false;
	/// <summary>
	/// Needs at least five colours, chosen by remaining fuse time in five-second bands.
	/// </summary>
	public Color[] fuseometerColors;
	// Use this for initialization
	public override void Start()
	{
		fuse_lit = false;
		// The spawn time becomes the priority compared when two bombs collide; it is also copied
		// to the Priority component.
		priority = Time.time;
		((Priority)gameObject.GetComponent(typeof(Priority))).priority = priority;
		manager = GameObject.FindWithTag("Manager").GetComponent<Game_Manager>();
		level_properties = GameObject.FindWithTag("MainCamera").GetComponent<Level_Properties>();
		// The fuse lights at spawn, so the countdown runs from creation.
		LightFuse();
		manager.RegisterBomb(gameObject);
		StartCoroutine(OutOfBoundsCheck());
		in_pipe = false;
		explosion_fx = explosion_bomb;
		if(fuseometer) StartCoroutine(FuseOMeter());
		waterproof = true;
		((TrailRenderer)transform.FindChild("trail").GetComponent(typeof(TrailRenderer))).autodestruct = false;
		temp_emissive = transform.Find("heat_emmisive");
		temp_emissive.gameObject.SetActive(false);
		// One explosion clip is picked at spawn and reused by SelfDestruct.
		sound_fx = explode_sounds[UnityEngine.Random.Range(0, explode_sounds.Length)];
	}

	public override IEnumerator FuseOMeter()
	{
		// Hides the normal fuse visuals and shows the meter instead.
		transform.FindChild("whitefuse_glow").gameObject.SetActive(false);
		transform.FindChild("whitefuse").gameObject.SetActive(false);
		transform.FindChild("redfuse_glow").gameObject.SetActive(false);
		transform.FindChild("redfuse").gameObject.SetActive(false);
		transform.FindChild("fusemeter").gameObject.SetActive(true);
		ParticleSystem particles = (ParticleSystem)transform.FindChild("fusemeter").gameObject.GetComponent(typeof(ParticleSystem));
		Light light = (Light)transform.FindChild("fusemeter").FindChild("fuseglow").gameObject.GetComponent(typeof(Light));
		Color meter = Color.magenta;
		// Counts down separately from Countdown so the colour tracks the time left. Example: with
		// 12 seconds, the meter starts on colour 2, moves to 1 below 10 and to 0 below 5.
		float time_left = Fuse_Time;
		while(time_left > 0)
		{
			if(time_left >= 20)
			{
				light.color = fuseometerColors[4];
				particles.startColor = fuseometerColors[4];
			}
			else if(time_left >= 15)
			{
				light.color = fuseometerColors[3];
				particles.startColor = fuseometerColors[3];
			}
			else if(time_left >= 10)
			{
				light.color = fuseometerColors[2];
				particles.startColor = fuseometerColors[2];
			}
			else if(time_left >= 5)
			{
				light.color = fuseometerColors[1];
				particles.startColor = fuseometerColors[1];
			}
			else
			{
				light.color = fuseometerColors[0];
				particles.startColor = fuseometerColors[0];
			}
			time_left -= Time.deltaTime;
			yield return null;
		}
	}

	public override void SelfDestruct()
	{
		// Pipe explosions use their own clip set. In both branches the sound gets a temporary
		// object that Time_Destruct removes after the clip's length.
		if(in_pipe)
		{
			Transform temp_cache = ((Transform)UnityEngine.Object.Instantiate(local_audio, transform.position, Quaternion.identity));
			
			temp_cache.audio.clip = pipe_explode_sounds[UnityEngine.Random.Range(0, pipe_explode_sounds.Length)];
			temp_cache.audio.volume = expl_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1f);
			
			temp_cache.audio.Play();
			((Time_Destruct)temp_cache.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(temp_cache.audio.clip.length);
		}
		else
		{
			Transform temp_cache = ((Transform)UnityEngine.Object.Instantiate(local_audio, transform.position, Quaternion.identity));
			temp_cache.audio.clip = sound_fx;
			temp_cache.audio.volume = expl_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1f);
			
			temp_cache.audio.Play();
			((Time_Destruct)temp_cache.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(temp_cache.audio.clip.length);
		}
		UnityEngine.Object.Instantiate(explosion_fx, transform.position, Quaternion.identity);
		int temp_index = 0;
		// Each bomblet starts 0.15 below the centre and is rotated about the centre on Z by
		// 360*i/N degrees. This is integer arithmetic, so with 16 bomblets, i=1 gives 22 and i=2
		// gives 45.
		while(temp_index < number_of_bomblets)
		{
			Transform temp_child = null;
			temp_child = ((Transform)UnityEngine.Object.Instantiate(Bomblets, transform.position + new Vector3(0f, -0.15f, 0f), Quaternion.identity));
			temp_child.transform.RotateAround(transform.position, Vector3.forward, 360 * temp_index / number_of_bomblets);
			((Rigidbody)temp_child.GetComponent(typeof(Rigidbody))).velocity = 10 * speed_of_bomblets * (temp_child.transform.position - transform.position);
			temp_index += 1;
		}
		((TrailRenderer)transform.FindChild("trail").GetComponent(typeof(TrailRenderer))).autodestruct = true;
		// Start turned autodestruct off; switching it on and detaching the trail lets the trail
		// fade on its own after the bomb.
		transform.FindChild("trail").parent = null;
		// Balances the RegisterBomb call made in Start.
		manager.DeregisterBomb(gameObject);
	}

	public override void LightFuse()
	{
		// The guard keeps repeated calls from starting extra countdowns. The coroutines are
		// started by name so KillFuse can stop them with StopCoroutine(string).
		if(!fuse_lit)
		{
			StartCoroutine("Countdown");
			if(fuseometer)
			{
				StartCoroutine("Timer");
			}
			fuse_lit = true;
		}
	}

	public override void ActivateRedFuse()
	{
		// Fuseometer bombs keep the meter instead of switching to the red fuse.
		if(!fuseometer)
		{
			if(fuse_lit)
			{
				// At quality level 2 and above, the blur objects are swapped as well.
				if(QualitySettings.GetQualityLevel() >= 2)
				{
					w_glow.SetActive(false);
					w_blur.SetActive(false);
					w_fuse.SetActive(false);
					r_glow.SetActive(true);
					r_blur.SetActive(true);
					r_fuse.SetActive(true);
				}
				else
				{
					w_glow.SetActive(false);
					w_fuse.SetActive(false);
					r_glow.SetActive(true);
					r_fuse.SetActive(true);
				}
			}
		}
	}

	public override void KillFuse()
	{
		
		// The fuse children may be gone; failures are swallowed so fuse_lit is still cleared. The
		// countdown and ticker are stopped first, so a missing child cannot leave them running.
		try
		{
			StopCoroutine("Countdown");
			StopCoroutine("Timer");
			transform.FindChild("whitefuse_glow").gameObject.SetActive(false);
			transform.FindChild("whitefuse").gameObject.SetActive(false);
			transform.FindChild("redfuse_glow").gameObject.SetActive(false);
			transform.FindChild("redfuse").gameObject.SetActive(false);
		}
		catch(System.Exception)
		{
		}
		fuse_lit = false;
	}

	private IEnumerator Countdown()
	{
		// Detonates after Fuse_Time unless KillFuse stops this coroutine first.
		yield return new WaitForSeconds(Fuse_Time);
		SelfDestruct();
	}

	private IEnumerator Timer()
	{
		audio.clip = TimerSound;
		audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1f);
		// Plays TimerSound once per second until KillFuse stops it.
		while(true)
		{
			audio.Play();
			yield return new WaitForSeconds(1);
		}
	}

	public override void OnCollisionEnter(Collision collision)
	{
		// Against another bomb, PriorityCheck decides the outcome. On true, a lit bomb zeroes the
		// other's velocity, pushes it with a force of 221 within radius 3, and detonates.
		// Otherwise this bomb lights its fuse and, if it is on a magnet, starts the magnet's
		// cooldown and detaches.
		if(collision.gameObject.tag == "Bomb")
		{
			if(PriorityCheck(((Bomb_Default)collision.gameObject.GetComponent(typeof(Bomb_Default))).priority))
			{
				if(fuse_lit)
				{
					collision.rigidbody.velocity = Vector3.zero;
					collision.rigidbody.AddExplosionForce(221, transform.position, 3);
					SelfDestruct();
				}
			}
			else
			{
				LightFuse();
				if(on_magnet)
				{
					StartCoroutine(((Magnet)transform.parent.gameObject.GetComponent(typeof(Magnet))).BlastCooldown());
					transform.parent = null;
				}
			}
		}
		// Only the part of the relative velocity along the first contact normal counts. Below
		// threshold 0 no sound plays; light, medium and heavy clips apply from thresholds 0, 1 and
		// 2. This runs for every collision, including one that just detonated the bomb.
		float relVel = Vector3.Project(collision.relativeVelocity, collision.contacts[0].normal).magnitude;
		if(relVel >= impact_tresholds[0])
		{
			if(relVel >= impact_tresholds[1])
			{
				if(relVel >= impact_tresholds[2])
				{
					Transform temp_audio = ((Transform)UnityEngine.Object.Instantiate(local_audio, transform.position, Quaternion.identity));
					temp_audio.audio.clip = Heavy_Impact_sounds[UnityEngine.Random.Range(0, Heavy_Impact_sounds.Length)];
					temp_audio.audio.volume = impact_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1f);
					
					temp_audio.audio.Play();
					((Time_Destruct)temp_audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(temp_audio.audio.clip.length);
				}
				else
				{
					Transform temp_audio = ((Transform)UnityEngine.Object.Instantiate(local_audio, transform.position, Quaternion.identity));
					temp_audio.audio.clip = Med_Impact_sounds[UnityEngine.Random.Range(0, Med_Impact_sounds.Length)];
					temp_audio.audio.volume = impact_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1f);
					
					temp_audio.audio.Play();
					((Time_Destruct)temp_audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(temp_audio.audio.clip.length);
				}
			}
			else
			{
				Transform temp_audio = ((Transform)UnityEngine.Object.Instantiate(local_audio, transform.position, Quaternion.identity));
				temp_audio.audio.clip = Light_Impact_sounds[UnityEngine.Random.Range(0, Light_Impact_sounds.Length)];
				temp_audio.audio.volume = impact_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1f);
				
				temp_audio.audio.Play();
				((Time_Destruct)temp_audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(temp_audio.audio.clip.length);
			}
		}
	}
}
