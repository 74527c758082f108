/*
 * Polls every half second for this rigidbody to come to rest. Once speed falls to 0.01 and stays
 * under it after one more settle_time wait, it swaps this object for settled_object, or, with none
 * set, makes the body kinematic.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class kill_rigidbody : MonoBehaviour {

	public float settle_time = 0.5f;
	public Transform settled_object;
	private bool isActive = true;

	// Use this for initialization
	public virtual void Start () {
		isActive = true;
		StartCoroutine("WaitForStill");
	}
	
	public virtual IEnumerator WaitForStill(){
		while(isActive){
			if(!rigidbody.isKinematic){

				while(rigidbody.velocity.magnitude > 0.01f)
					yield return new WaitForSeconds(settle_time);
				
				yield return new WaitForSeconds(settle_time);
				
				if(rigidbody.velocity.magnitude < 0.01f)
					if(settled_object != null){
						isActive = false;
						Destroy(gameObject);
						settled_object.active = true;
					}
					else
						rigidbody.isKinematic = true;
			}
			
			yield return new WaitForSeconds(0.5f);
		}
	}
}
