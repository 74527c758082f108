/*
 * A mouse-driven switch for a magnet whose child Magnet_Trigger does the grabbing.
 * OnCustomMouseOver keeps over current by raycasting under the cursor. Update combines over with
 * the button state to show or hide the glow halo. A left press runs ActiveClick, which turns the
 * magnet on in attract mode, in repulse mode if the modifier key is held, or off. A right press
 * switches it off, remembers whether it was on and restores that state on release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Magnet : MonoBehaviour
{
	private bool magnet_active;

	private bool halo_on;

	/// <summary>
	/// True while a button that was held when the cursor left is still down; the halo stays lit
	/// until that button is released.
	/// </summary>
	private bool wait;

	private MeshRenderer halo;

	private Magnet_Trigger trigger;

	private MeshRenderer mesh;

	public AudioClip magnetOn_sound;

	public AudioClip magnetOff_sound;

	private Game_Manager manager;

	private Input_Manager input_manager;

	private bool repulse;

	private bool saved_state;

	private int active_mouse;

	private bool over;

	private bool on;

	private bool l_down;

	private bool r_down;

	public virtual void Start()
	{
		manager = (Game_Manager)GameObject.FindWithTag("Manager").GetComponent(typeof(Game_Manager));
		input_manager = (Input_Manager)manager.gameObject.GetComponent(typeof(Input_Manager));
		magnet_active = false;
		halo_on = false;
		wait = false;
		halo = (MeshRenderer)transform.FindChild("magnet_glow").GetComponent(typeof(MeshRenderer));
		trigger = transform.FindChild("magnet_trigger").GetComponent(typeof(Magnet_Trigger)) as Magnet_Trigger;
		mesh = (MeshRenderer)transform.FindChild("magnet_mesh").GetComponent(typeof(MeshRenderer));
		halo.enabled = false;
		active_mouse = -1;
		over = false;
		on = false;
		l_down = false;
		r_down = false;
		StartCoroutine(OnCustomMouseOver());
	}

	public virtual void Update()
	{
		int i;
		if (!wait)
		{
			// The halo is only switched on when hovering with no button held, so dragging onto the
			// magnet does not light it.
			if (on != over)
			{
				if (over)
				{
					if (!Input.GetMouseButton(0) && !Input.GetMouseButton(1))
					{
						halo.enabled = true;
						for (i = 0; i < halo.transform.childCount; i++)
						{
							((MeshRenderer)halo.transform.GetChild(i).GetComponent(typeof(MeshRenderer))).enabled = true;
						}
						on = true;
					}
				}
				else if (Input.GetMouseButton(0))
				{
					// Leaving with the left button held keeps the halo lit and hands the clearing
					// to the wait block below; l_down stays unset if the right button already owns
					// the press.
					if (!r_down)
					{
						l_down = true;
					}
					wait = true;
				}
				else if (Input.GetMouseButton(1))
				{
					if (!l_down)
					{
						r_down = true;
					}
					wait = true;
				}
				else
				{
					halo.enabled = false;
					for (i = 0; i < halo.transform.childCount; i++)
					{
						((MeshRenderer)halo.transform.GetChild(i).GetComponent(typeof(MeshRenderer))).enabled = false;
					}
					on = false;
				}
			}
			else if (over)
			{
				if (!l_down && !r_down)
				{
					if (Input.GetMouseButtonDown(0))
					{
						l_down = true;
					}
					else if (Input.GetMouseButtonDown(1))
					{
						r_down = true;
					}
				}
				else if (l_down)
				{
					if (!Input.GetMouseButton(0))
					{
						l_down = false;
					}
				}
				else if (r_down && !Input.GetMouseButton(1))
				{
					r_down = false;
				}
			}
		}
		// On a left press, the modifier key's state at that moment fixes attract or repulse for
		// ActiveClick. On a right press, the current on state is saved and the magnet is switched
		// off until the release handled below.
		if (over)
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (Input.GetKey(input_manager.modifier))
				{
					repulse = true;
				}
				else
				{
					repulse = false;
				}
				StartCoroutine(ActiveClick());
			}
			else if (Input.GetMouseButtonDown(1))
			{
				saved_state = magnet_active;
				Deactivate();
			}
		}
		if (wait)
		{
			if (l_down)
			{
				if (!Input.GetMouseButton(0))
				{
					halo.enabled = false;
					for (i = 0; i < halo.transform.childCount; i++)
					{
						((MeshRenderer)halo.transform.GetChild(i).GetComponent(typeof(MeshRenderer))).enabled = false;
					}
					wait = false;
					on = false;
					l_down = false;
				}
			}
			else if (r_down && !Input.GetMouseButton(1))
			{
				halo.enabled = false;
				for (i = 0; i < halo.transform.childCount; i++)
				{
					((MeshRenderer)halo.transform.GetChild(i).GetComponent(typeof(MeshRenderer))).enabled = false;
				}
				wait = false;
				on = false;
				r_down = false;
			}
		}
		// The restore follows the last repulse choice, because repulse is not cleared on
		// deactivation. It happens once, on the release that ends the right click.
		if (Input.GetMouseButtonUp(1) && saved_state)
		{
			saved_state = false;
			if (repulse)
			{
				this.ActivateRepulse();
			}
			else
			{
				this.Activate();
			}
		}
	}

	public virtual IEnumerator OnCustomMouseOver()
	{
		// 1024 is 1 << 10, so only colliders on layer 10 are hit.
		int layerMask = 1024;
		while (true)
		{
			RaycastHit[] objects = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), float.PositiveInfinity, layerMask);
			over = false;
			int i = 0;
			int length = objects.Length;
			while (i < length)
			{
				// over is true if any hit along the ray, at any distance, belongs to this same
				// object, so the hit collider must sit on this object rather than on a child.
				if (objects[i].transform.gameObject == gameObject)
				{
					over = true;
				}
				i++;
			}
			yield return new WaitForFixedUpdate();
		}
	}

	public virtual IEnumerator ActiveClick()
	{
		if (!magnet_active)
		{
			// Time.deltaTime is scaled, so multiplying by timeScale keeps the window near 0.1 real
			// seconds: at timeScale 0.5 the window is 0.05 and each frame removes half as much.
			float countDown = 0.1f * Time.timeScale;
			while (countDown > 0)
			{
				if (Input.GetMouseButtonUp(0))
				{
					if (repulse)
					{
						this.ActivateRepulse();
						// The clip plays one unit from the manager toward the magnet, so its
						// direction follows the magnet while its distance stays fixed.
						AudioSource.PlayClipAtPoint(magnetOn_sound, manager.gameObject.transform.position + Vector3.Normalize(transform.position - manager.gameObject.transform.position), PlayerPrefs.GetFloat("SFX_Volume", 1f));
					}
					else
					{
						this.Activate();
						// Activate can refuse (wait set, left button held, or timeScale at or
						// below 0.5), so the sound plays only if it took effect.
						if (magnet_active) AudioSource.PlayClipAtPoint(magnetOn_sound, manager.gameObject.transform.position + Vector3.Normalize(transform.position - manager.gameObject.transform.position), PlayerPrefs.GetFloat("SFX_Volume", 1f));
					}
					yield break;
				}
				countDown -= Time.deltaTime;
				yield return null;
			}
			this.Deactivate();
		}
		else
		{
			this.Deactivate();
			AudioSource.PlayClipAtPoint(magnetOff_sound, manager.gameObject.transform.position + Vector3.Normalize(transform.position - manager.gameObject.transform.position), PlayerPrefs.GetFloat("SFX_Volume", 1f));
		}
	}

	public virtual void Activate()
	{
		if (!wait && !Input.GetMouseButton(0) && !(Time.timeScale <= 0.5f))
		{
			// Clearing trigger.repulse switches the trigger back to attract mode. A vertical
			// texture offset of 0.5 marks this state, against 0.25 for repulse and 0.75 for off.
			trigger.magnet_active = true;
			magnet_active = true;
			trigger.repulse = false;
			Vector2 mainTextureOffset = mesh.material.mainTextureOffset;
			mainTextureOffset.y = 0.5f;
			mesh.material.mainTextureOffset = mainTextureOffset;
		}
	}

	public virtual void ActivateRepulse()
	{
		trigger.magnet_active = true;
		trigger.repulse = true;
		magnet_active = true;
		Vector2 mainTextureOffset = mesh.material.mainTextureOffset;
		mainTextureOffset.y = 0.25f;
		mesh.material.mainTextureOffset = mainTextureOffset;
	}

	public virtual void Deactivate()
	{
		trigger.Release();
		magnet_active = false;
		Vector2 mainTextureOffset = mesh.material.mainTextureOffset;
		mainTextureOffset.y = 0.75f;
		mesh.material.mainTextureOffset = mainTextureOffset;
	}

	public virtual IEnumerator BlastCooldown()
	{
		// Switches off for half a second, then back on in attract mode, which Activate may still
		// refuse.
		Deactivate();
		yield return new WaitForSeconds(0.5f);
		Activate();
	}

	public virtual IEnumerator Waiting()
	{
		while (wait)
		{
			print("waiting " + active_mouse);
			if (Input.GetMouseButtonUp(active_mouse))
			{
				halo.enabled = false;
				wait = false;
				halo_on = false;
				int i = 0;
				while (i < halo.transform.childCount)
				{
					((MeshRenderer)halo.transform.GetChild(i).GetComponent(typeof(MeshRenderer))).enabled = false;
					i++;
				}
			}
			yield return null;
		}
		active_mouse = -1;
	}
}
