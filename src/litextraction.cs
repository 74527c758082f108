/*
 * On start, enables extraction on the grandparent's Bomb_Default component.
 */
using UnityEngine;

[System.Serializable]
public class litextraction : MonoBehaviour {

	public virtual void Start () {
		(gameObject.transform.parent.parent.gameObject.GetComponent(typeof(Bomb_Default)) as Bomb_Default).extraction = true;
	}
}
