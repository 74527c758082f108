/*
 * On start, logs a message and sets fuseometer to true on the grandparent's WARP_Drum component.
 */
using UnityEngine;

[System.Serializable]
public class fuseometer : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		print ("Fuseometer Active");
		(gameObject.transform.parent.parent.gameObject.GetComponent(typeof(WARP_Drum)) as WARP_Drum).fuseometer = true;
	}
}
