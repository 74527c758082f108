using UnityEngine;
using System.Collections;

[System.Serializable]
public class tool_halo : MonoBehaviour {

	// Attach this script to any collider you want the halo to appear on when hovering over
	bool on = false;
	bool wait = false;
	bool over;
	bool l_down = false;
	bool r_down = false;
	
	public void Start () {
		
		// Start off with the halo being hidden
		GetComponent<MeshRenderer>().enabled = false;
		
		StartCoroutine( OnCustomMouseOver() );
	}
	
	public void FixedUpdate () {
	
		// Acts only when the hover state differs from what is shown and no button release is
		// pending.
		if( !wait && (on != over) ) {
			
			// Mouse has onlyjust moved over collider to make it visible
			if( over ) {
				// Entering with a button held shows nothing; this is retried every fixed step
				// until both buttons are up.
				if( !Input.GetMouseButton(0) && !Input.GetMouseButton(1) ) {
				
					// Make the halo visible by turning on the renderer
					GetComponent<MeshRenderer>().enabled = true;
					// Only direct children are changed, and each one needs a MeshRenderer.
					for( var i = 0; i < transform.childCount; i++ )
						transform.GetChild(i).GetComponent<MeshRenderer>().enabled = true;
						
					on = true;
				}
				
			// Else, mouse has just left the collider, so hide it again
			} else {
			
				// Leaving with a button held defers hiding to the wait block. A button is recorded
				// only if the other is not already tracked, so the first button pressed decides
				// the release.
				if( Input.GetMouseButton(0) ) {
					
					if( !r_down )
						l_down = true;
					wait = true;
					
				} else if( Input.GetMouseButton(1) ) {
					
					if( !l_down )
						r_down = true;
					wait = true;
					
				} else {
					
					GetComponent<MeshRenderer>().enabled = false;
					for( var i = 0; i < transform.childCount; i++ )
						transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
						
					on = false;
				}
			}
		}
		// Halo currently on
		else if( !wait && over ) {
		
			// Tracks the button pressed while hovering, so a later exit waits for that button.
			if( !l_down && !r_down ) {
			
				if( Input.GetMouseButtonDown(0) )
					l_down = true;
				else if( Input.GetMouseButtonDown(1) )
					r_down = true;
					
			} else if( l_down ) {
				
				if( !Input.GetMouseButton(0) )
					l_down = false;
					
			} else if( r_down ) {
				
				if( !Input.GetMouseButton(1) )
					r_down = false;
			}
		}
		
		// The halo hides only once the tracked button is released.
		if( wait ) {
			
			if( l_down ) {
				
				if( !Input.GetMouseButton(0) ) {
					
					GetComponent<MeshRenderer>().enabled = false;
					for( var i = 0; i < transform.childCount; i++ )
						transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
			
					wait = false;
					on = false;
					l_down = false;
				}
				
			} else if( r_down ) {
				
				if( !Input.GetMouseButton(1) ) {
					
					GetComponent<MeshRenderer>().enabled = false;
					for( var i = 0; i < transform.childCount; i++ )
						transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
			
					wait = false;
					on = false;
					r_down = false;
				}
			}
		}
	}
	
	public IEnumerator OnCustomMouseOver () {
		
		// Only check colliders on layer 10
 		var layerMask = 1 << 10;
 		
 		while( true ) {
 			
			// Every layer-10 hit counts, not just the nearest, so the object registers as hovered
			// even behind other layer-10 colliders.
			RaycastHit[] hits = Physics.RaycastAll ( Camera.main.ScreenPointToRay( Input.mousePosition ), Mathf.Infinity, layerMask );
			over = false;
			for( int i = 0, n = hits.Length; i < n; i++ ) {
				
				// Check if collision is on this game objecs collider
				if( hits[i].transform.gameObject == gameObject )
					over = true;
			}
			
			// Resumes in step with FixedUpdate, so over is fresh each physics step.
			yield return new WaitForFixedUpdate();
		}
	}
}
