using UnityEngine;

[System.Serializable]
public class Dynamite_Arm : MonoBehaviour
{
	private Transform dyn;
	/// <summary>
	/// turn is never used here.
	/// </summary>
	private Vector3 turn = new Vector3(0,0.1f,0);
	public float turn_speed = 20f;
	public Quaternion _facing;
	public float last = 0f;
	
	// track the dynamite and current rotation
	public virtual void  Start ()
	{
		dyn = transform.parent;
		_facing = transform.rotation;
	}
	
	// keeps the arm pointed in the direction it last moved.
	// This makes the dynamite look quite stream line, like toss-time was upright
	public virtual void  Update ()
	{
		Quaternion spin;
		// Below this speed the direction of travel is unreliable, so the arm keeps its last
		// facing.
		if (dyn.rigidbody.velocity.magnitude > 0.005f)
		{
			Quaternion rot = transform.rotation;
			Vector3 euler = rot.eulerAngles;
			// The z angle saved last frame is put back first, so the slerp starts from the arm's
			// own heading rather than what the parent's rotation gave it.
			euler.z = last;
			rot.eulerAngles = euler;
			transform.rotation = rot;
			spin = Quaternion.LookRotation(dyn.rigidbody.velocity, Vector3.back);
			// Zeroing x and y of the quaternion leaves a rotation about z only, keeping the sticks
			// in the screen plane.
			spin.x = 0; spin.y = 0;
			transform.rotation = Quaternion.Slerp(transform.rotation, spin, Time.deltaTime * turn_speed);
			last = transform.rotation.eulerAngles.z;
		}
	}
}
