using UnityEngine;

[System.Serializable]
public class core_rotation : MonoBehaviour {
	public Transform Core;
	public float speed;
	
	// Update is called once per frame
	public virtual void Update () {
		// Turns by speed degrees every frame, so the spin rate follows the frame rate.
		Core.Rotate(new Vector3(Time.deltaTime * 0, speed, 0));
	}
}
