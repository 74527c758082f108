using UnityEngine;
using System.Collections;

public class VentBurn : MonoBehaviour {

	public GameObject Flame;
	private bool flame_active;

	/// <summary>
	/// Each bomb entering restarts the one check coroutine; while any bomb stays, the stay
	/// callback keeps the flag set.
	/// </summary>
	void OnTriggerEnter (Collider collision)
	{
		if(collision.gameObject.CompareTag("Bomb"))
		{
			Flame.SetActive(true);
			flame_active = true;
			StopCoroutine("AlwaysCheck");
			StartCoroutine("AlwaysCheck");
		}
	}

	void OnTriggerStay (Collider collision)
	{
		if(collision.gameObject.CompareTag("Bomb"))
		{
			flame_active = true;
		}
	}

	IEnumerator AlwaysCheck ()
	{
		while(flame_active)
		{
			// The flag is cleared every 0.2s, so the flame goes out within about 0.2s of the last
			// stay event.
			flame_active = false;
			yield return new WaitForSeconds(0.2f);
		}
		Flame.SetActive(false);
	}		
}
