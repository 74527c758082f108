/*
 * A trigger that turns off gravity on entry and gives one push to draw objects toward the pipe's
 * line.
 */
using UnityEngine;

[System.Serializable]
public class PipePhysics : MonoBehaviour {
	
	public void  OnTriggerEnter ( Collider @object  ){
		@object.rigidbody.useGravity = false;
		// The force damps 10% of velocity and adds 0.35 times the offset to a point 10% of the way
		// from this trigger toward its parent.
		@object.rigidbody.AddForce( 
			new Vector3( 
				(@object.rigidbody.velocity.x * - 0.1f) + 0.35f * (transform.position.x - (0.1f * (transform.position.x  - transform.parent.position.x)) - @object.transform.position.x), 
				(@object.rigidbody.velocity.y * - 0.1f) + 0.35f * (transform.position.y - (0.1f * (transform.position.y  - transform.parent.position.y)) - @object.transform.position.y),
				0
			) 
		);
	}
	
	public void  OnTriggerExit ( Collider @object  ){
		// Gravity returns only when the object leaves.
		@object.rigidbody.useGravity = true;
	}
	
}
