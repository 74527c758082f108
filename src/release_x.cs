/*
 * Any body entering this trigger keeps only z position and x and y rotation frozen.
 */
using UnityEngine;

[System.Serializable]
public class release_x : MonoBehaviour {

	public virtual void OnTriggerEnter (Collider @object) {
		@object.rigidbody.constraints= RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
	}
}
