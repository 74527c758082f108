/*
 * Once destructTime seconds pass after Start, turns off gravity on Angel's rigidbody and pushes it
 * gently downward every frame.
 */
using UnityEngine;

[System.Serializable]
public class AngelBomb : MonoBehaviour
{
	private float timeStart;
	public float destructTime;
	public Transform Angel;
	

	public virtual void Start () {
		timeStart = Time.time;
	}
	
	
	
	public virtual void Update () {
		if((Time.time - timeStart) > destructTime){
			Angel.rigidbody.useGravity = false; 
			Angel.rigidbody.AddForce(0, -0.8f, 0);
		}
	
	}
}
