/*
 * Sets fuseometer to true on the grandparent's Litterbug component, in Awake rather than Start.
 */
using UnityEngine;

[System.Serializable]
public class litfuseometer : MonoBehaviour {

	// Use this for initialization
	public virtual void Awake () {
		(gameObject.transform.parent.parent.gameObject.GetComponent(typeof(Litterbug)) as Litterbug).fuseometer = true;
	}
}
