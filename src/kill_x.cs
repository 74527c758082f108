/*
 * While a body stays in this trigger, clears its x velocity and spin if this object and its parent
 * round to different half-unit heights, and otherwise clears its y velocity.
 */
using UnityEngine;

[System.Serializable]
public class kill_x : MonoBehaviour {

	public virtual void OnTriggerStay (Collider @object) {
		if(Mathf.Round(transform.position.y * 2) != Mathf.Round(transform.parent.transform.position.y * 2))
		{
			Vector3 vel = @object.rigidbody.velocity;
			vel.x = 0;
			@object.rigidbody.velocity = vel;
			@object.rigidbody.angularVelocity = Vector3.zero;
		}
		else
		{
			Vector3 vel = @object.rigidbody.velocity;
			vel.y = 0;
			@object.rigidbody.velocity = vel;
		}
	}
}
