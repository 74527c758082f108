using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Destroys its own GameObject once fuse_time seconds have passed after Start; a zero or negative
/// fuse_time destroys it on the next frame.
/// </summary>
[System.Serializable]
public class WARP_Field : MonoBehaviour {

	public float fuse_time;

	// Use this for initialization
	public virtual void Start() {
		StartCoroutine("Fuse");

	}

	IEnumerator Fuse() {
		yield return new WaitForSeconds(fuse_time);
		Destroy(gameObject);
	}
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
