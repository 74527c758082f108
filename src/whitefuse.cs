/*
 * On start, runs the grandparent Dynamite's WhiteFuseTimer as a coroutine hosted by this
 * component.
 */
using UnityEngine;

[System.Serializable]
public class whitefuse : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		StartCoroutine((gameObject.transform.parent.parent.gameObject.GetComponent(typeof(Dynamite)) as Dynamite).WhiteFuseTimer());
	}
}
