using UnityEngine;
using System.Collections;

// Behaviour of the dynamite.
// This inherits attributes of the bomb but has its own unique qualities.
[System.Serializable]
public class Dynamite : Bomb_Default
{
	public int sticks;			// the dynamite comes in a stick of 6, and the number of sticks is tracked.
	public bool whitefuse;		// check to see if the white/last fuse is lit
	public AudioClip TimerSound;

	// Initialize the variables per bomb instance and can adjust for quality settings
	public override void  Awake()
	{
		if (QualitySettings.GetQualityLevel() < 2)
		{
			// low settings, turn off the unecessary things
			w_blur = null;							// set these to null as there is no motion blur in low settings
			w_glow = transform.FindChild("Arm_offset").FindChild("rotation").FindChild("whitefuse_glowfake").gameObject;	
			r_blur = null;							// set these to null as there is no motion blur in low settings
			r_glow = transform.FindChild("Arm_offset").FindChild("rotation").FindChild("redfuseglow_glowfake").gameObject;
			trail = null;
			// these deactivations help shave off a bit of start up time for the object and lower the load on game performance, costing a little memory.
			transform.FindChild("trail").gameObject.SetActive(false);
			transform.FindChild("motionblur_white").gameObject.SetActive(false);
			transform.FindChild("Arm_offset").FindChild("rotation").FindChild("whitefuse_glow").gameObject.SetActive(false);
			transform.FindChild("motionblur_red").gameObject.SetActive(false);
			transform.FindChild("Arm_offset").FindChild("rotation").FindChild("redfuse_glow").gameObject.SetActive(false);
	
			w_glow.SetActive(true);
		}
		else
		{	// normal/high settings, turn in all the bells and whistles.
			// set the values in the variables to their makeup
			w_blur = transform.FindChild("motionblur_white").gameObject;
			w_glow = transform.FindChild("Arm_offset").FindChild("rotation").FindChild("whitefuse_glow").gameObject;
			r_blur = transform.FindChild("motionblur_red").gameObject;
			r_glow = transform.FindChild("Arm_offset").FindChild("rotation").FindChild("redfuse_glow").gameObject;
			trail = transform.FindChild("trail").gameObject;
			
			// if the player wants to turn off the trails, deactivate the prefab.
			if (PlayerPrefs.GetInt("trails",1) == 0){trail.SetActive(false);}
		}
		w_fuse = transform.FindChild("Arm_offset").FindChild("rotation").FindChild("whitefuse").gameObject;	
		r_fuse = transform.FindChild("Arm_offset").FindChild("rotation").FindChild("redfuse").gameObject;
		
		// Apply upgrades from the PlayerPrefs
		applyUpgrades(PlayerPrefs.GetString("upgradesForBombType" + type, ""));
	}

	// Alter the object to look like some dynamite got misplaced
	public override void DetonateStick()
	{
		// A stick is used up while more than one remains; the blast that would take the last one
		// destroys the bomb instead.
		if (sticks > 1)
		{
			// Only Stick1 to Stick5 exist as children, so at 6 sticks nothing is removed and the
			// count just drops; at 5 down to 2 the child named with the current count is destroyed
			// before the decrement.
			if (sticks < 6){ Destroy(transform.FindChild("Arm_offset").FindChild("rotation").FindChild("Stick" + sticks).gameObject); }
			sticks--;
			
			if (in_pipe)
			{
				// The clip is picked at random from pipe_explode_sounds on every stick blast, so
				// that array must not be empty while in_pipe is set.
				var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
				audio.audio.clip = pipe_explode_sounds[Random.Range(0, pipe_explode_sounds.Length)];
				audio.audio.volume = expl_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
				audio.audio.Play();					// audio
				audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
				// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
			}
			else
			{
				var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
				// sound_fx is whatever the last water, lava or exit trigger chose, so the blast
				// sound follows the medium the bomb is in.
				audio.audio.clip = sound_fx;
				audio.audio.volume = expl_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
				audio.audio.Play();					// audio
				audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
				// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
			}
			
			Instantiate(explosion_fx, transform.position, Quaternion.identity);
		}
		else{ SelfDestruct(); }
	}

	// change the fuse from white to red
	public override void ActivateRedFuse()
	{
		// On low quality w_blur and r_blur are null, so running the high branch after a quality
		// change throws; the catch turns that into a warning and leaves the fuse half switched.
		try {
			if (fuse_lit)
			{
				// Once the white fuse is lit it stays white, so a later red request is ignored.
				if (!whitefuse)
				{
					if (QualitySettings.GetQualityLevel() < 2)
					{
						w_glow.SetActive(false);
	
						w_fuse.SetActive(false);
						r_glow.SetActive(true);
	
						r_fuse.SetActive(true);
					}
					else
					{	// high/normal settings, make everything look nice
						w_glow.SetActive(false);
						w_blur.SetActive(false);
	
						w_fuse.SetActive(false);
						r_glow.SetActive(true);
						r_blur.SetActive(true);
	
						r_fuse.SetActive(true);
					}
				}
			}
		} catch (System.Exception){
			print("Warning: Quality Settings changed between bombs spawns, unexpected behavior possible");
		}	
	}

	// Switch the sudden red fuse back to white
	public override void ActivateWhiteFuse()
	{
		if (fuse_lit)
		{
			whitefuse = true;
			// An infinite priority makes PriorityCheck win against every other finite bomb, so a
			// white-fused bomb always does the pushing on contact.
			priority = Mathf.Infinity;

			// Quality is read again here rather than at Awake, so it must match the level used in
			// Awake or the null blur objects are touched.
			if (QualitySettings.GetQualityLevel() < 2)
			{
				r_glow.SetActive(false);
				
				r_fuse.SetActive(false);
				w_glow.SetActive(true);

				w_fuse.SetActive(true);
			}
			else
			{	// high/normal settings
				r_glow.SetActive(false);
				r_blur.SetActive(false);
				
				r_fuse.SetActive(false);
				w_glow.SetActive(true);
				w_blur.SetActive(true);

				w_fuse.SetActive(true);
			}
		}
	}

	// counts down to when the red fuse should switch over
	// far from being accurate since more simultaneous coroutines = more random amounts of delay.
	// this creates an audible difference from when the player actually lit the fuse and when this timer starts
	public override IEnumerator WhiteFuseTimer()
	{
		// The timer coroutine is started and stopped by name, which only works because Timer is
		// itself a coroutine method on this component.
		StartCoroutine("Timer");
		// The switch to white comes Fuse_Time seconds after this coroutine starts, not after the
		// fuse was lit.
		yield return new WaitForSeconds(Fuse_Time);
		StopCoroutine("Timer");
		ActivateWhiteFuse();
	}
	
	private IEnumerator Timer()
	{
		// The tick uses the bomb's own AudioSource, so any other clip assigned to it is replaced.
		audio.clip = TimerSound;
		while (true)
		{
			// Volume is reread each tick so a settings change applies on the next second.
			audio.volume = PlayerPrefs.GetFloat("SFX_Volume",1);
			audio.Play();
			yield return new WaitForSeconds(1);
		}
	}

	// picked up ore (Special or standard)
	public override void OnTriggerEnter(Collider collision)
	{
	    if (collision.tag == "Ore" || collision.tag == "Special_Ore")
	    {
			if (fuse_lit)
			{
				DetonateStick();
				// With extraction the ore gains 10 percent, rounded; a value of 15 becomes 16.5
				// and rounds to 16.
				if (extraction ) collision.gameObject.GetComponent<Ore>().point_value = (int)Mathf.Round(1.10f*collision.gameObject.GetComponent<Ore>().point_value);
				// The ore is destroyed after its value is raised, so the bonus must be applied
				// before this call.
				collision.gameObject.GetComponent<Ore>().SelfDestruct();
			}			
	    }
		else
		{
			if (collision.transform.name == "WaterMask")
			{
				// slow down the bomb to be more realistic and give possibility of saving the bomb
				gameObject.rigidbody.drag = 4;
				gameObject.rigidbody.angularDrag = 4;
				
				// activate bubbles
				transform.FindChild("Arm_offset").FindChild("rotation").FindChild("bubbles").gameObject.SetActive(true);
				
				// instantiate splashes and the appropriate sound effects
				var splash = (Transform) Instantiate(Splash, transform.position, Quaternion.identity);
				// LookRotation logs a warning and returns identity when velocity is zero.
				splash.rotation = Quaternion.LookRotation(rigidbody.velocity);
				explosion_fx = submerged_bomb;
				sound_fx = submerged_explode_sounds[ Random.Range(0,submerged_explode_sounds.Length) ];
				
				// The thresholds are nested, so impact_tresholds must be in rising order with
				// three entries; below the first no sound plays.
				if (rigidbody.velocity.magnitude >= impact_tresholds[0])
				{
					if (rigidbody.velocity.magnitude >= impact_tresholds[1])
					{
						if (rigidbody.velocity.magnitude >= impact_tresholds[2])
						{
							var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
							audio.audio.clip = heavy_splash_sounds[ Random.Range(0,heavy_splash_sounds.Length) ];
							audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
							audio.audio.Play();					// audio
							audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
							// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
						}
						else
						{
							var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
							audio.audio.clip = med_splash_sounds[ Random.Range(0,med_splash_sounds.Length) ];
							audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
							audio.audio.Play();					// audio
							audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
							// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
						}
					
					}
					else
					{
						var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
						audio.audio.clip = light_splash_sounds[ Random.Range(0,light_splash_sounds.Length) ];
						audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
						audio.audio.Play();					// audio
						audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
						// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
					}
				}
			}
			else if (collision.transform.name == "LavaMask")
			{
				// HeatUp and UnHeatUp are swapped by name so only one runs at a time; stopping the
				// other first keeps them from fighting.
				temp_emissive.gameObject.SetActive(true);
				
				StopCoroutine("UnHeatUp");
				StartCoroutine("HeatUp");
				
				// slow down the bomb to be more realistic and give possibility of saving the bomb
				gameObject.rigidbody.drag = 16;
				gameObject.rigidbody.angularDrag = 16;
				
				// instantiate splashes and the appropriate sound effects
				var splash = (Transform) Instantiate(Lava_Splash, transform.position, Quaternion.identity);
				// The lava splash faces against the motion, while the water splash faces along it.
				splash.rotation = Quaternion.LookRotation(-1*rigidbody.velocity);
				sound_fx = lava_explode_sounds[ Random.Range(0,lava_explode_sounds.Length) ];
				
				// Lava puts out a fuse unless the bomb is waterproof; water never does here.
				if (!waterproof){KillFuse();}
				
				if (rigidbody.velocity.magnitude >= impact_tresholds[0])
				{
					if (rigidbody.velocity.magnitude >= impact_tresholds[1])
					{
						if (rigidbody.velocity.magnitude >= impact_tresholds[2])
						{
							var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
							audio.audio.clip = heavy_splash_sounds[ Random.Range(0,heavy_splash_sounds.Length) ];
							audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
							audio.audio.Play();					// audio
							audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
							// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
						}
						else
						{
							var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
							audio.audio.clip = med_splash_sounds[ Random.Range(0,med_splash_sounds.Length) ];
							audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
							audio.audio.Play();					// audio
							audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
							// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
						}
					
					}
					else
					{
						var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
						audio.audio.clip = light_splash_sounds[ Random.Range(0,light_splash_sounds.Length) ];
						audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
						audio.audio.Play();					// audio
						audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
						// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
					}
				}
			}  
			else if (collision.transform.name == "Waterfall_mask")
			{
				// instantiate splashes and the appropriate sound effects
				var splash = (Transform) Instantiate(Splash, transform.position, Quaternion.identity);
				// Vector3.forward is given as the up hint so the splash is rolled consistently
				// when viewed along the forward axis.
				splash.rotation = Quaternion.LookRotation(rigidbody.velocity*-1, Vector3.forward);
				
				if (rigidbody.velocity.magnitude >= impact_tresholds[0])
				{
					if (rigidbody.velocity.magnitude >= impact_tresholds[1])
					{
						if (rigidbody.velocity.magnitude >= impact_tresholds[2])
						{
							var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
							audio.audio.clip = heavy_splash_sounds[ Random.Range(0,heavy_splash_sounds.Length) ];
							audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
							audio.audio.Play();					// audio
							audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
							// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
						}
						else
						{
							var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
							audio.audio.clip = med_splash_sounds[ Random.Range(0,med_splash_sounds.Length) ];
							audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
							audio.audio.Play();					// audio
							audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
							// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
						}
					
					}
					else
					{
						var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
						audio.audio.clip = light_splash_sounds[ Random.Range(0,light_splash_sounds.Length) ];
						audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
						audio.audio.Play();					// audio
						audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
						// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
					}
				}
			} 
		}
		
	}

	// dropping bombs back out of water and lava
	public override void OnTriggerExit(Collider collision) 
	{
		// Leaving either liquid resets drag to the open-air value of 0.08 and the blast effect
		// back to the normal one.
		if (collision.transform.name == "WaterMask" || collision.transform.name == "LavaMask")
		{
			// undo the slowdowns, rotations, and removal of bubbles
			gameObject.rigidbody.drag = 0.08f;
			gameObject.rigidbody.angularDrag = 0.08f;

			transform.FindChild("Arm_offset").FindChild("rotation").FindChild("bubbles").gameObject.SetActive(false);
			
			// switch over to the proper sound effects
			explosion_fx = explosion_bomb;
			sound_fx = explode_sounds[ Random.Range(0,explode_sounds.Length) ];
			
			if (collision.transform.name == "LavaMask")
			{
				StopCoroutine("HeatUp");
				StartCoroutine("UnHeatUp");
			}					
		}
	}

	// checks to see if another bomb is higher priority
	public override bool PriorityCheck(float other_priority)
	{
		// Ties lose on both sides, so two bombs of equal priority never push each other.
		return priority > other_priority;
	}

	// when two bombs collide, this makes them delay the explosion momentarily and then detonate 
	public override IEnumerator Bombs(float old_drag)
	{
		// Each yield waits one frame, letting the explosion forces act while the collider is still
		// a trigger and the bombs pass through each other.
		yield return null; 
		GetComponent<Collider>().isTrigger = false;
		yield return null;
		yield return null;

		// The saved drag says where the bomb was: 2 or less is air, up to 10 is water (4), above
		// that is lava (16).
		if (old_drag <= 2){}
		else if (old_drag <= 10)
		{
			// the bomb was submerged in water when this happens
			gameObject.rigidbody.drag = 4;
			gameObject.rigidbody.angularDrag = 4;
			
			transform.FindChild("Arm_offset").FindChild("rotation").FindChild("bubbles").gameObject.SetActive(true);

			explosion_fx = submerged_bomb;
			sound_fx = submerged_explode_sounds[ Random.Range(0,submerged_explode_sounds.Length) ];
		}
		else
		{
			// huge lake of lava on the surface
			temp_emissive.gameObject.SetActive(true);
			StopCoroutine("UnHeatUp");
			StartCoroutine("HeatUp");

			gameObject.rigidbody.drag = 16;
			gameObject.rigidbody.angularDrag = 16;
			sound_fx = lava_explode_sounds[ Random.Range(0,lava_explode_sounds.Length) ];
		}

		// Drag ends at the value saved before the collision, overriding what the branches above
		// set.
		rigidbody.drag = old_drag;
		rigidbody.angularDrag = old_drag;
	}

	// checks how bombs react to eachother on impact and when it is up, sets off the bombs
	public override void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Bomb")
		{
			// The other object is assumed to carry a Bomb_Default component; without one this
			// throws.
			if (PriorityCheck((collision.gameObject.GetComponent(typeof(Bomb_Default)) as Bomb_Default).priority))
			{
				if (fuse_lit)
				{	
					float old_drag = 0.08f;
					// Drag above 2 means the bomb is in water or lava, and that value is kept so
					// Bombs can restore it.
					if (gameObject.rigidbody.drag > 2){old_drag = rigidbody.drag;}
					 
					// Turning the collider into a trigger stops repeated collision events while
					// the blast separates the bombs; Bombs turns it back after one frame.
					GetComponent<Collider>().isTrigger = true;
					
					collision.rigidbody.velocity = Vector3.zero;
					rigidbody.velocity = Vector3.zero;
					// The other bomb gets about twice the push this one takes below, so the
					// lower-priority bomb is thrown clear.
					collision.rigidbody.AddExplosionForce(221f, transform.position, 3f); 
					
					// The stick blast comes after the push is applied, so if it destroys this bomb
					// the other bomb has already been launched.
					DetonateStick();

					rigidbody.velocity = Vector3.zero;
					rigidbody.AddExplosionForce(111f, collision.transform.position, 3f);

					StartCoroutine(Bombs(old_drag));
					
				}
			}
			else
			{
				// A bomb that loses the priority check and hangs on a magnet is freed, and the
				// parent magnet starts its cooldown before the link is cut.
				if (on_magnet)
				{
					StartCoroutine((transform.parent.gameObject.GetComponent(typeof(Magnet)) as Magnet).BlastCooldown());
					transform.parent = null;
				} 
			}
		}	
		
		// Only the part of the relative speed along the first contact normal counts, so glancing
		// hits sound lighter than head-on ones.
		float impactForce = Vector3.Project(collision.relativeVelocity, collision.contacts[0].normal).magnitude;
		
		if (impactForce >= impact_tresholds[0])
		{
			if (impactForce >= impact_tresholds[1])
			{
				if (impactForce >= impact_tresholds[2])
				{
					var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
					audio.audio.clip = Heavy_Impact_sounds[ Random.Range(0,Heavy_Impact_sounds.Length) ];
					audio.audio.volume = impact_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
					audio.audio.Play();					// audio
					audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
					// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
				}
				else
				{
					var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
					audio.audio.clip = Med_Impact_sounds[ Random.Range(0,Med_Impact_sounds.Length) ];
					audio.audio.volume = impact_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
					audio.audio.Play();					// audio
					audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
					// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
				}
			
			}
			else
			{
				var audio = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
				audio.audio.clip = Light_Impact_sounds[ Random.Range(0,Light_Impact_sounds.Length) ];
				audio.audio.volume = impact_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume",1);
				audio.audio.Play();					// audio
				audio.gameObject.GetComponent<Time_Destruct>().Destruct(audio.audio.clip.length);
				// The audio objects play their audio and then delete themselves. This reduces the # of active objects in game, which cannot be pooled because they are transparent
			}
		}
	 }
}
