/*
 * On start, sets speed_of_bomblets to 12 on the grandparent's Litterbug component.
 */
using UnityEngine;

[System.Serializable]
public class litrange : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		(gameObject.transform.parent.parent.gameObject.GetComponent(typeof(Litterbug)) as Litterbug).speed_of_bomblets = 12;
	}
}
