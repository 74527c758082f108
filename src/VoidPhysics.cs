/*
 * Turns off gravity for any rigidbody in the trigger and pulls it, with damping, toward a point
 * 10% of the way from this object to its parent.
 */
using UnityEngine;

public class VoidPhysics : MonoBehaviour {
	void OnTriggerStay (Collider @object) 
	{
		if(@object.rigidbody!=null)
		{
			@object.rigidbody.useGravity = false;
			// For example, with this x at 10 and the parent at 0 the target is 9; a body at x 5
			// moving at 2 gets 0.35*4 - 0.2 = 1.2.
			@object.rigidbody.AddForce(new Vector3(((@object.rigidbody.velocity.x*-0.1f)+(0.35f*((transform.position.x - 0.1f*(transform.position.x - transform.parent.position.x))-@object.transform.position.x))),((@object.rigidbody.velocity.y*-0.1f)+(0.35f*((transform.position.y - 0.1f*(transform.position.y - transform.parent.position.y))-@object.transform.position.y))),0));
		}
	}
}
