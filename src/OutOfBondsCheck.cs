/*
 * Destroys its object once its y exceeds y_threshold, checked at start and every 0.6 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OutOfBondsCheck : MonoBehaviour {
	
	public float y_threshold;
	
	public void  Start () {
		StartCoroutine("CheckOut");
	}
	
	public IEnumerator CheckOut () {
		while(true) {
			if(transform.position.y > y_threshold) Destroy(gameObject);
			yield return new WaitForSeconds(0.6f);
		}
	}
}
