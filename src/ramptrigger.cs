/*
 * While a Bomb-tagged object is inside this trigger, the two clamps and the launchpad become solid
 * and the catcher becomes a trigger. On exit, each of these is flipped back.
 */
using UnityEngine;

[System.Serializable]
public class ramptrigger : MonoBehaviour {

	public GameObject rampclamp1;
	public GameObject rampclamp2;
	public GameObject launchpad;
	public GameObject springtrigger;
	public Transform bomb;
	public GameObject catcher;
	
	public virtual void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Bomb")
			RaiseClamp();
	}
	
	public virtual void RaiseClamp (){
		rampclamp1.collider.isTrigger = false;
		rampclamp2.collider.isTrigger = false;
		launchpad.collider.isTrigger = false;
		catcher.collider.isTrigger = true;
	}
	
	/// <summary>
	/// No count of bombs inside is kept, so any Bomb leaving lowers the clamp.
	/// </summary>
	public virtual void OnTriggerExit (Collider other) {
		if(other.gameObject.tag == "Bomb")
			LowerClamp();
	}
	
	public virtual void LowerClamp (){
		rampclamp1.collider.isTrigger = true;
		rampclamp2.collider.isTrigger = true;
		launchpad.collider.isTrigger = true;
		catcher.collider.isTrigger = false;
	}
	
}
