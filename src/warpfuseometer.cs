/*
 * Sets fuseometer to true on the grandparent's WARP_Drum component during Awake.
 */
using UnityEngine;

[System.Serializable]
public class warpfuseometer : MonoBehaviour {

	// Use this for initialization
	public virtual void Awake () {
		(gameObject.transform.parent.parent.gameObject.GetComponent(typeof(WARP_Drum)) as WARP_Drum).fuseometer = true;
	}
}
