/*
 * Spawns impactPrefab at this object's position when a collision's relative speed reaches
 * target_speed.
 */
using UnityEngine;

[System.Serializable]
public class ImpactSound : MonoBehaviour {
	
	public Transform impactPrefab;
	public float target_speed;
	
	public virtual void OnCollisionEnter (Collision hit) {
		// Unity sends collision events to disabled scripts too, so enabled is checked here.
		if (this.enabled == true) {
			if (hit.relativeVelocity.magnitude >= target_speed)
				Instantiate(impactPrefab, transform.position, Quaternion.identity);
		}
	}
}
