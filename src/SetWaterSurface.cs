/*
 * At start casts a ray straight down against layer 4 only and moves this object to the height of
 * any hit named "Water_Surface".
 */
using UnityEngine;

[System.Serializable]
public class SetWaterSurface : MonoBehaviour {
	
	public void  Start () {
		int layerMask=1 << 4;
		RaycastHit[] objects = Physics.RaycastAll (transform.position, Vector3.down, Mathf.Infinity, layerMask);
		// If more than one such hit is found, the last one sets y; x and z stay.
		foreach(RaycastHit ray in objects) {
			if (ray.transform.name == "Water_Surface") {
					
				Vector3 position = transform.position;
				position.y = ray.transform.position.y;
				transform.position = position;
			}
			
		}
	}
}
