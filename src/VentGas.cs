/*
 * Makes a bomb that stays in the trigger self-destruct, shows the explosion and ejection objects,
 * and ignores further bombs for reset_time seconds.
 */
using UnityEngine;
using System.Collections;

public class VentGas : MonoBehaviour
{
	public GameObject ejection;
	public GameObject explosion;
	public float reset_time=2;
	private bool reseted = true;

	void OnTriggerStay (Collider collision)
	{
		if(reseted && collision.gameObject.CompareTag("Bomb"))
		{
			((Bomb_Default)collision.gameObject.GetComponent(typeof(Bomb_Default))).SelfDestruct();	
			explosion.SetActive(true);
			ejection.SetActive(true);
			reseted = false;
			StartCoroutine(Reset());
		}
	}

	IEnumerator Reset()
	{
		yield return new WaitForSeconds(reset_time);
		explosion.SetActive(false);
		// Turning ejection off lets its next SetActive(true) run the OnEnable push again.
		ejection.SetActive(false);
		reseted = true;
	}
}
