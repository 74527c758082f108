/*
 * On start, runs the grandparent WARP_Drum's FuseOMeter as a coroutine owned by this component.
 */
using UnityEngine;

[System.Serializable]
public class warplitfuseometer : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		StartCoroutine((gameObject.transform.parent.parent.gameObject.GetComponent(typeof(WARP_Drum)) as WARP_Drum).FuseOMeter());
	}
}
