/*
 * Floats a rigidbody platform on lava with a buoyancy force whose random target changes each
 * second and is eased toward while the platform is inside LavaMask. A bomb destroyed within range
 * adds a sideways impulse and a drift force, and the drift lasts until the platform hits something
 * outside Dynamic Objects.
 */
using UnityEngine;
using System.Collections;

public class VFloatingPlatform : MonoBehaviour
{
	private float bouyancy,bouyancy_smooth;
	public float bouyancy_min,bouyancy_max;
	public float height_modifier;
	public float bomb_force_multiplier = 221;
	public float bomb_drift_multiplier = 1;
	private float bouyancyScale;
	private int id;
	public Vector3 bomb_current;

	void Start()
	{		
		id = 0;
		bouyancy = (bouyancy_max+bouyancy_min)*.5f;
		bouyancy_smooth = bouyancy;
		StartCoroutine(BouyancyBounce());
	}

	IEnumerator BouyancyBounce()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);
			bouyancy = Random.Range(bouyancy_min,bouyancy_max);
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		if(collision.gameObject.layer != LayerMask.NameToLayer("Dynamic Objects"))
			bomb_current = Vector3.zero;
		else if(collision.gameObject.tag == "Ore" || collision.gameObject.tag == "Special_Ore")
		{
			// Ore that lands here is parented to the platform and loses its rigidbody, so it rides
			// along.
			collision.transform.parent = this.transform;
			Destroy(collision.gameObject.rigidbody);
		}
	}

	void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.tag == "Bomb")
			StartCoroutine(WaitForBomb(collision.gameObject));
	}

	IEnumerator WaitForBomb(GameObject b)
	{
		GameObject bomb = b;
		Vector3 last_pos = Vector3.zero;
		float gap = 0;
		while(bomb != null)
		{
			if((transform.position - bomb.transform.position).magnitude < 5)
			{
				last_pos = bomb.transform.position;
				gap = (transform.position - bomb.transform.position).magnitude;
			}
			else
			{
				bomb = null;
			}
			yield return null;
		}	
		// b compares equal to null once the bomb object is destroyed; a bomb that leaves the
		// 5-unit range clears bomb but not b, so it pushes nothing.
		if(b == null)
		{
			Vector3 exp_force = new Vector3(transform.position.x - last_pos.x, 0, 0);
			// The force falls with the square of the gap: a multiplier of 221 at a gap of 2 gives
			// 221*20/4 = 1105 along x.
			gameObject.rigidbody.AddForce(exp_force.normalized * bomb_force_multiplier*20/(gap*gap));
			bomb_current += (bomb_drift_multiplier*exp_force.normalized)/(gap*gap);
		}
	}

	void OnTriggerStay (Collider collision)
	{
		if(collision.transform.name == "LavaMask" && Time.timeScale > 0)
		{
			float vel = 0;
			bouyancy_smooth = Mathf.SmoothDamp(bouyancy_smooth, bouyancy, ref vel, 1, Mathf.Infinity, Time.deltaTime);
			// This is the platform's top, lowered by height_modifier, minus the lava's bottom,
			// clamped to 0..1, so a value of 0.4 applies 40% of the force.
			bouyancyScale = (gameObject.transform.position.y - height_modifier + gameObject.transform.lossyScale.y/2) - (collision.transform.position.y - collision.transform.lossyScale.y/2);
			if(bouyancyScale <= 0)
			{
				bouyancyScale = 0;
			}
			else if(bouyancyScale >= 1)
			{
				bouyancyScale = 1;
			}
			gameObject.rigidbody.AddForce(Vector3.down * bouyancy_smooth * bouyancyScale);
			gameObject.rigidbody.AddForce(bomb_current);
		}
	}		
}
