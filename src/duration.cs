/*
 * On start, sets warbleLength to 4 on the grandparent's WARP_Drum component.
 */
using UnityEngine;

[System.Serializable]
public class duration : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		(gameObject.transform.parent.parent.gameObject.GetComponent(typeof(WARP_Drum)) as WARP_Drum).warbleLength = 4;
	}
}
