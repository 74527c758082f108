/*
 * On start, sets number_of_bomblets to 24 on the grandparent's Litterbug component.
 */
using UnityEngine;

[System.Serializable]
public class litpay8 : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		(gameObject.transform.parent.parent.gameObject.GetComponent(typeof(Litterbug)) as Litterbug).number_of_bomblets = 24;
	}
}
