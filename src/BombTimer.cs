/*
 * After destructTime seconds from Start, spawns a copy of Litterbug at this position and destroys
 * this object, so it fires once.
 */
using UnityEngine;

[System.Serializable]
public class BombTimer : MonoBehaviour
{
	private float timeStart;
	public float destructTime;
	public Transform Litterbug;

	
	public virtual void Start () {
		timeStart = Time.time;
	}
	
	
	
	public virtual void Update () {
		if((Time.time - timeStart) > destructTime){
			Instantiate(this.Litterbug, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	
	}
}
