/*
 * On start, sets sticks to 8 on the Dynamite component of this object's grandparent.
 */
using UnityEngine;

[System.Serializable]
public class dynpay8 : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		(gameObject.transform.parent.parent.gameObject.GetComponent(typeof(Dynamite)) as Dynamite).sticks = 8;
	}
}
