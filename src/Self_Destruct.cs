/*
 * Destroys its object destructTime seconds after Start; the constructor sets a default of 10.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Self_Destruct : MonoBehaviour {
	
	public float destructTime;
	
	
	public  Self_Destruct () {
		destructTime = 10;
	}
	
	public void  Start () {
		StartCoroutine( SelfDestruct() );
	}
	
	private IEnumerator SelfDestruct() {
		yield return new WaitForSeconds(destructTime);
		Destroy(gameObject);
	}
	
	
}
