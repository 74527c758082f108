/*
 * On start, sets rangeMult to 1.2 on the grandparent's WARP_Drum component.
 */
using UnityEngine;

[System.Serializable]
public class warprange : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		(gameObject.transform.parent.parent.gameObject.GetComponent(typeof(WARP_Drum)) as WARP_Drum).rangeMult = 1.2f;
	}
}
