/*
 * At start sets the target's vertical velocity to -2.4, keeping its x and z speed.
 */
using UnityEngine;

[System.Serializable]
public class Riser : MonoBehaviour {
	
	public Transform @object;
	
	// Use this for initialization
	public void  Start () {
		float riseSpeed = -2.4f;
		Vector3 velo = @object.rigidbody.velocity;
		velo.y = riseSpeed;
		@object.rigidbody.velocity = velo;
	}
	
}
