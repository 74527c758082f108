/*
 * Drives one entry on a level-select screen. Start reads saved PlayerPrefs flags and leaves the
 * entry hidden, shows it at once, or, on a first unlock, starts FadeIn and saves an unlocked flag
 * so the reveal plays only once. Hovering starts Grow and leaving starts Shrink. The two share the
 * scalar fields, so each resumes from wherever the other stopped. Clicking loads the scene named
 * by level_name, but only once the entry is shown. Start also adds this level's saved score to the
 * level_select total on the main camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Level_select_item : MonoBehaviour
{
	/// <summary>
	/// Grow eases the background toward this factor times 1.05 and stops once it passes this
	/// factor, so the overshoot lets the loop end. The same factor is the divisor that maps scale
	/// to alpha.
	/// </summary>
	public float scale_factor = 1.25f;
	public float text_scale_factor = 1.05f;
	/// <summary>
	/// Current multipliers shared by Grow and Shrink. Because they are fields, a reversed hover
	/// continues from the present size instead of jumping.
	/// </summary>
	private float scalar = 1f;
	private float text_scalar = 1f;
	public string level_name;
	/// <summary>
	/// Every level listed here must be beaten before this one unlocks. An entry of "null" always
	/// counts as beaten because Start stores nullbeat as 1 before checking.
	/// </summary>
	public string[] previous_level;
	/// <summary>
	/// Becomes true once the entry is playable; clicks are ignored until then.
	/// </summary>
	private bool shown = false;
	private Transform components;
	private Vector3 smallSize;
	private Vector3 bgSmallSize;
	private Vector3 bigSize;
	private Vector3 bgBigSize;
	public Transform cave_reveal;
	public AudioClip reveal_sound;
	private Transform title;
	private Transform highScore;
	private GameObject glow;
	public AudioClip[] hover_sounds;
	/// <summary>
	/// Audio sources collected at Start. Jukebox entries are set to null so hovering leaves the
	/// music playing.
	/// </summary>
	private AudioSource[] otherAudio;
	private GameObject manager;
	
	private level_select lvl_select;
	// Use this for initialization
	public void Start()
	{
		manager = GameObject.FindWithTag("Manager");
		lvl_select = (level_select)GameObject.FindWithTag("MainCamera").GetComponent(typeof(level_select));
		// Details stay hidden until the unlock check below switches them on.
		components = transform.FindChild("components");
		components.gameObject.SetActive(false);
		transform.FindChild("number").gameObject.SetActive(false);
		title = components.FindChild("title");
		highScore = components.FindChild("score");
		glow = components.FindChild("glow").gameObject;
		// Glow, title background, score text and score background all start fully transparent;
		// Grow and Shrink later drive their alpha.
		Color temp_gc = glow.renderer.material.color;
		temp_gc.a = 0f;
		glow.renderer.material.color = temp_gc;
		((TextMesh)title.GetComponent(typeof(TextMesh))).text = level_name;
		// The title background's x scale is 0.4 per character of the name, so a 10-character name
		// gives 4. The score background below uses the same rule: "High Score: 120" has 15
		// characters and gets 6.
		float temp_title_bg = 0.4f * ((TextMesh)title.GetComponent(typeof(TextMesh))).text.Length;
		Vector3 temp_gs = title.FindChild("title_bg").localScale;
		temp_gs.x = temp_title_bg;
		title.FindChild("title_bg").localScale = temp_gs;
		Color temp_bc = title.FindChild("title_bg").renderer.material.color;
		temp_bc.a = 0f;
		title.FindChild("title_bg").renderer.material.color = temp_bc;
		((TextMesh)highScore.GetComponent(typeof(TextMesh))).text = "High Score: " + PlayerPrefs.GetInt(level_name + "score", 0);
		Color temp_sc = highScore.renderer.material.color;
		temp_sc.a = 0f;
		highScore.renderer.material.color = temp_sc;
		float temp_score_bg = 0.4f * ((TextMesh)highScore.GetComponent(typeof(TextMesh))).text.Length;
		Vector3 temp_hs = highScore.FindChild("score_bg").localScale;
		temp_hs.x = temp_score_bg;
		highScore.FindChild("score_bg").localScale = temp_hs;
		Color temp_sbc = highScore.FindChild("score_bg").renderer.material.color;
		temp_sbc.a = 0f;
		highScore.FindChild("score_bg").renderer.material.color = temp_sbc;
		// Each entry adds its own saved score as it starts, so the total is the sum over the
		// entries in the scene.
		lvl_select.lifetime_score += PlayerPrefs.GetInt(level_name + "score", 0);
		components.FindChild("check").gameObject.SetActive(false);
		// These flags let "null" act as a placeholder predecessor that reads as played and beaten.
		PlayerPrefs.SetInt("nullplayed", 1);
		PlayerPrefs.SetInt("nullbeat", 1);
		// A level whose demo played flag is set is shown at once, with the check mark only if it
		// was beaten.
		if(PlayerPrefs.GetInt("demo_" + level_name + "played", 0) == 1)
		{
			shown = true;
			transform.FindChild("number").gameObject.SetActive(true);
			components.gameObject.SetActive(true);
			if(PlayerPrefs.GetInt(level_name + "beat", 0) == 1)
			{
				components.FindChild("check").gameObject.SetActive(true);
			}
		}
		else if(PlayerPrefs.GetInt(previous_level[0] + "beat", 0) == 0)
		{
			// The first predecessor is unbeaten, so the entry stays hidden and the rest are not
			// checked.
			components.FindChild("check").gameObject.SetActive(false);
			transform.FindChild("number").gameObject.SetActive(false);
			shown = false;
		}
		else
		{
			// Scans predecessors in order. An unbeaten one pushes the index to Length, which skips
			// the last-entry test and ends the loop, so only a run where every predecessor is
			// beaten reaches the unlock code. Example: with ["a","b"] and b unbeaten, index 1
			// jumps to 2 and nothing unlocks.
			int temp_prv_index = 0;
			while(temp_prv_index < previous_level.Length)
			{
				if(PlayerPrefs.GetInt(previous_level[temp_prv_index] + "beat", 0) == 0)
				{
					temp_prv_index = previous_level.Length;
				}
				if(temp_prv_index + 1 == previous_level.Length)
				{
					// Already unlocked on an earlier visit, so the entry is shown without the
					// reveal.
					if(PlayerPrefs.GetInt(level_name + "unlocked", 0) == 1)
					{
						components.gameObject.SetActive(true);
						transform.FindChild("number").gameObject.SetActive(true);
						components.FindChild("check").gameObject.SetActive(false);
						shown = true;
					}
					else
					{
						// First unlock: the reveal animation plays and the flag is saved so later
						// visits take the branch above. shown is set immediately, so a click works
						// before the animation ends.
						StartCoroutine("FadeIn");
						components.FindChild("check").gameObject.SetActive(false);
						PlayerPrefs.SetInt(level_name + "unlocked", 1);
						shown = true;
					}
				}
				temp_prv_index += 1;
			}
		}
		// Rest sizes are captured after the unlock logic; Shrink snaps back to these.
		smallSize = title.localScale;
		bgSmallSize = components.localScale;
		bigSize = title.localScale * scale_factor * scale_factor;
		bgBigSize = components.localScale * scale_factor;
		audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1f);
		// Jukebox sources are nulled in place rather than removed. OnMouseEnter's try/catch
		// absorbs the exception Stop throws on those null slots.
		otherAudio = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		int temp_jukebox_index = 0;
		while(temp_jukebox_index < otherAudio.Length)
		{
			if(otherAudio[temp_jukebox_index].gameObject.name == "Jukebox_prefab")
			{
				otherAudio[temp_jukebox_index] = null;
			}
			temp_jukebox_index += 1;
		}
	}

	// Update is called once per frame
	public void Update()
	{
	}

	public void OnMouseEnter()
	{
		// Hidden or not-yet-revealed entries don't react to hover.
		if(components.gameObject.activeInHierarchy)
		{
			// The opposite animation is stopped first so only one coroutine writes the scale.
			StopCoroutine("Shrink");
			StartCoroutine("Grow");
			audio.clip = hover_sounds[UnityEngine.Random.Range(0, hover_sounds.Length)];
			// A random pitch between 0.8 and 1.4 varies repeated hovers.
			audio.pitch = UnityEngine.Random.Range(0.8f, 1.4f);
			int temp_index = 0;
			int audio_length = otherAudio.Length;
			// Stops every collected source so hover sounds don't pile up. Null jukebox slots
			// throw, and the exception is swallowed.
			while(temp_index < audio_length)
			{
				AudioSource audio_source = otherAudio[temp_index];
				try
				{
					audio_source.Stop();
				}
				catch(System.Exception)
				{
				}
				temp_index += 1;
			}
			audio.Play();
		}
	}

	public void OnMouseExit()
	{
		StopCoroutine("Grow");
		StartCoroutine("Shrink");
	}

	public void OnMouseUpAsButton()
	{
		if(shown)
		{
			// Loads the scene whose name equals level_name.
			Application.LoadLevel(level_name);
		}
	}

	public IEnumerator FadeIn()
	{
		float rand = UnityEngine.Random.Range(0f, 1f);
		// A random delay of up to one second staggers the reveals when several entries unlock
		// together.
		yield return new WaitForSeconds(UnityEngine.Random.value);
		// The reveal effect is placed 0.5 left of and 0.3 above the entry.
		UnityEngine.Object.Instantiate(cave_reveal, transform.position - new Vector3(0.5f, - (0.3f), 0f), Quaternion.identity);
		AudioSource.PlayClipAtPoint(reveal_sound, manager.transform.position, PlayerPrefs.GetFloat("SFX_Volume", 1f)
		);
		yield return new WaitForSeconds(0.5f);
		components.gameObject.SetActive(true);
		// The title is held off for half a second after the other components appear, then faded
		// in.
		title.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		title.gameObject.SetActive(true);
		transform.FindChild("number").gameObject.SetActive(true);
		Color temp_t_c = title.renderer.material.color;
		temp_t_c.a = 0f;
		title.renderer.material.color = temp_t_c;
		float temp_iter = 0f;
		// Title and number alpha rise linearly over 0.75 seconds; at 0.375 seconds both are 0.5.
		while(temp_iter < 0.75f)
		{
			float temp_al = Mathf.Lerp(0f, 1f, temp_iter / 0.75f);
			Color temp_ts_c = title.renderer.material.color;
			temp_ts_c.a = temp_al;
			title.renderer.material.color = temp_ts_c;
			float temp_number_al = Mathf.Lerp(0f, 1f, temp_iter / 0.75f);
			Color temp_nc = transform.FindChild("number").renderer.material.color;
			temp_nc.a = temp_number_al;
			transform.FindChild("number").renderer.material.color = temp_nc;
			yield return null;
			temp_iter += UnityEngine.Time.deltaTime;
		}
		transform.FindChild("number").gameObject.SetActive(true);
	}

	public IEnumerator Grow()
	{
		bool growing = true;
		float scalar_velocity = 0f;
		float text_scalar_velocity = 0f;
		float fade = 0f;
		while(growing)
		{
			// Damps toward 1.05 times the target so the background actually passes bgBigSize and
			// the exit test can fire. With a factor of 1.25, the target is 1.3125.
			scalar = Mathf.SmoothDamp(scalar, scale_factor * 1.05f, ref scalar_velocity, 0.15f);
			text_scalar = Mathf.SmoothDamp(text_scalar, text_scale_factor * 1.05f, ref text_scalar_velocity, 0.15f);
			title.localScale = smallSize * text_scalar;
			components.localScale = bgSmallSize * scalar;
			// Maps the absolute x scale to alpha. With a base x of 1 and a factor of 1.25, an x of
			// 1.125 gives alpha 0.5.
			fade = (components.localScale.x - 1) / (scale_factor - 1);
			Color temp_bc = title.FindChild("title_bg").renderer.material.color;
			temp_bc.a = fade;
			title.FindChild("title_bg").renderer.material.color = temp_bc;
			Color temp_gc = glow.renderer.material.color;
			temp_gc.a = fade;
			glow.renderer.material.color = temp_gc;
			// The score line only fades for beaten levels, where the check mark is active.
			if(components.FindChild("check").gameObject.activeInHierarchy)
			{
				Color temp_sc = highScore.renderer.material.color;
				temp_sc.a = fade;
				highScore.renderer.material.color = temp_sc;
				Color temp_sbc = highScore.FindChild("score_bg").renderer.material.color;
				temp_sbc.a = fade;
				highScore.FindChild("score_bg").renderer.material.color = temp_sbc;
			}
			if(components.localScale.x > bgBigSize.x)
			{
				growing = false;
			}
			yield return null;
		}
	}

	public IEnumerator Shrink()
	{
		
		bool shrinking = true;
		float scalar_velocity = 0f;
		float text_scalar_velocity = 0f;
		float fade = 0f;
		while(shrinking)
		{
			// Targets 0.99, just below rest size, so the scale drops under bgSmallSize and the
			// loop ends. The sizes are then snapped back to their exact values.
			scalar = Mathf.SmoothDamp(scalar, 0.99f, ref scalar_velocity, 0.1f);
			text_scalar = Mathf.SmoothDamp(text_scalar, 0.99f, ref text_scalar_velocity, 0.1f);
			title.localScale = smallSize * text_scalar;
			components.localScale = bgSmallSize * scalar;
			fade = (components.localScale.x - 1) / (scale_factor - 1);
			Color temp_bc = title.FindChild("title_bg").renderer.material.color;
			temp_bc.a = fade;
			title.FindChild("title_bg").renderer.material.color = temp_bc;
			Color temp_gc = glow.renderer.material.color;
			temp_gc.a = fade;
			glow.renderer.material.color = temp_gc;
			if(components.FindChild("check").gameObject.activeInHierarchy)
			{
				Color temp_sc = highScore.renderer.material.color;
				temp_sc.a = fade;
				highScore.renderer.material.color = temp_sc;
				Color temp_sbc = highScore.FindChild("score_bg").renderer.material.color;
				temp_sbc.a = fade;
				highScore.FindChild("score_bg").renderer.material.color = temp_sbc;
			}
			if(components.localScale.x <= bgSmallSize.x)
			{
				title.localScale = smallSize;
				components.localScale = bgSmallSize;
				shrinking = false;
			}
			yield return null;
		}
	}
}
