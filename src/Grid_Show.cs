/*
 * Shows whether the cell under this object is free. Whenever the object moves, UpdateColor snaps
 * its position up to the half-unit cell, asks the Grid on the MainCamera-tagged object, and
 * activates either the Valid or the Invalid child.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Grid_Show : MonoBehaviour {
	
	private Grid grid;
	
	public virtual void Start () {
		grid = (Grid) GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Grid));
		curPos = new Vector3(0, 0, 0);
	}
	
	private Vector3 curPos;
	
	public virtual void Update () {
		if (transform.position != curPos) {
			UpdateColor();
		}
	}
	
	/// <summary>
	/// Not started in this class; when run, it refreshes the children every 0.1 seconds.
	/// </summary>
	public virtual IEnumerator PeriodicUpdate() {
    	while (true) {
        	yield return new WaitForSeconds (0.1f);
			print("click");
        	UpdateColor();
    	}
	}
	
	public virtual void UpdateColor () {
		if (grid.GetValidPoint(new Vector2(0.5f*Mathf.Ceil(2*transform.position.x), 0.5f*Mathf.Ceil(2*transform.position.y)))) {
			transform.FindChild("Valid").gameObject.SetActive(true);
			transform.FindChild("Invalid").gameObject.SetActive(false);
		} else {
			transform.FindChild("Invalid").gameObject.SetActive(true);
			transform.FindChild("Valid").gameObject.SetActive(false);
		}
		curPos = transform.position;
	}
}
