/*
 * Each time it is enabled, casts a ray from the main camera through this object's screen point on
 * layers 11 and 15 and pushes each bomb hit upward by pressure.
 */
using UnityEngine;

public class VentEjection : MonoBehaviour {
	
	public float pressure;

	void OnEnable()
	{
		int layerMask = 1 << 11 | 1 << 15;

		RaycastHit[] hits;
		hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(transform.position)), Mathf.Infinity, layerMask);
		foreach(RaycastHit hit in hits)
		{
			print(hit.transform.gameObject.name);
			if(hit.transform.gameObject.tag == "Bomb")
				hit.transform.gameObject.rigidbody.AddForce(0, pressure, 0);
		}
	}
}
