/*
 * An ore block that makes sounds and effects when it is hit, floats and drifts in water, shows its
 * price while the mouse is over it, and reports its own breaking. Start looks up the Grid,
 * Game_Manager, Scoreboard and Level_Properties by tag, so it must run before SelfDestruct. The
 * in_water flag and sound_fx link the water triggers to the rest: impact dust is skipped while
 * submerged, and a break underwater makes no sound. Two coroutines run for the ore's whole life, a
 * once-per-second bounds check and a mouse hover poll.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ore : MonoBehaviour {
	
	public AudioClip sound_fx;
	public AudioClip[] break_sounds;
	public AudioClip[] blast_sounds;
	public Transform ore_frag;
	public Transform gem_explosion;
	
	public int point_value;
	
	public Grid grid;
	public Game_Manager manager;
	
	private Scoreboard scoreBoard;
	public Transform local_audio;
	
	public float bouyancy;
	
	public Level_Properties level_properties;
	
	public AudioClip[] Light_Impact_sounds;
	public AudioClip[] Med_Impact_sounds;
	public AudioClip[] Heavy_Impact_sounds;
	public Transform impactPrefab;
	public float[] impact_tresholds;
	
	private bool in_water;
	
	private bool on;
	private bool over;
	
	public Transform Splash;
	public AudioClip splash_sound;
	
	public GameObject dependent;
	public AudioClip dependentSound;
	
	private GameObject hoverText;
	
	public bool ready;
	
	// Use this for initialization
	public void  Start () {
		
		// Needs objects tagged MainCamera and Manager with these components, or the casts below
		// give null.
		grid = (Grid) GameObject.FindWithTag("MainCamera").GetComponent(typeof(Grid));
		manager = (Game_Manager) GameObject.FindWithTag("Manager").GetComponent(typeof(Game_Manager));
		scoreBoard = (Scoreboard) GameObject.FindWithTag("Manager").GetComponent(typeof(Scoreboard));
		level_properties = GameObject.FindWithTag("MainCamera").GetComponent(typeof(Level_Properties)) as Level_Properties;
		
		StartCoroutine(OutOfBoundsCheck());
		
		// The label shows a tenth of point_value, so a point_value of 50 shows "$5", the same
		// tenth Scoreboard turns into money.
		hoverText = transform.Find("HoverText").gameObject;
		(hoverText.transform.Find("score").GetComponent(typeof(TextMesh)) as TextMesh).text = "$"+(0.1f*point_value);
		
		// Splashes stay silent until ready, so an ore that starts inside water doesn't splash on
		// its first trigger.
		StartCoroutine( SetupCooldown() );
		
		
		
		StartCoroutine(OnCustomMouseOver());
		
		// Picks one break clip now, so each ore keeps the same sound unless it enters and leaves
		// water.
		sound_fx = break_sounds [Random.Range(0, break_sounds.Length)];
		
	}
	
	
	public IEnumerator SetupCooldown () {
		yield return new WaitForSeconds(0.5f);
		ready = true;
	}
	
	/// <summary>
	/// The grid, scoreBoard and manager fields used here are only set by Start.
	/// </summary>
	public void  SelfDestruct () {
		Transform audio;
		if(dependent!=null) {
			// Frees each rigidbody under dependent so it falls under gravity, frozen on Z and in
			// X/Y rotation so it stays in the play plane.
			foreach(Rigidbody child in dependent.GetComponentsInChildren(typeof(Rigidbody),false)) {
				child.isKinematic=false;
				child.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX |
						RigidbodyConstraints.FreezeRotationY;
				child.useGravity=true;
			}
			
			if(dependentSound!=null) {
				audio = (Transform) Instantiate(local_audio,dependent.transform.position,Quaternion.identity);
				audio.audio.clip = dependentSound;
				audio.audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1);
				audio.audio.Play();
				
				((Time_Destruct) audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(audio.audio.clip.length);
			}
		}
		
		
		// Each sound spawns a local_audio object whose Time_Destruct removes it after the clip
		// ends.
		if(sound_fx!=null) {
			audio = (Transform) Instantiate(local_audio,this.transform.position,Quaternion.identity);
			audio.audio.clip = sound_fx;
			audio.audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1);
			audio.audio.Play();
			
			((Time_Destruct) audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(audio.audio.clip.length);
		}
		
		Instantiate(gem_explosion,transform.position,Quaternion.identity);
		Instantiate(ore_frag,transform.position,Quaternion.identity);
		
		// Clears the grid cell at the rounded position, e.g. (2.4, -0.6) becomes (2, -1).
		grid.RemoveGrid( new Vector2 ( Mathf.Round(transform.position.x),Mathf.Round(transform.position.y) ));
		
		// Runs before Destroy so Scoreboard can still read this ore's name and point_value.
		scoreBoard.BrokeOre(gameObject);
		manager.CheckVictory();
		
		// The label is destroyed on its own because it is unparented while hovered.
		Destroy(hoverText);
		Destroy(gameObject);
	}
	
	public void  OnCollisionEnter ( Collision collision ) {
		Transform audio;
		// impact_tresholds needs three ascending speeds; any hit at or above the first makes
		// exactly one sound.
		if(collision.relativeVelocity.magnitude>=impact_tresholds[0]) {
			if(!in_water)Instantiate(impactPrefab,transform.position,Quaternion.identity);
			
			// With thresholds {2, 5, 9}, a relative speed of 6 plays a medium clip and 10 plays a
			// heavy one.
			if(collision.relativeVelocity.magnitude>=impact_tresholds[1]) {
				if(collision.relativeVelocity.magnitude>=impact_tresholds[2]) {
					audio = (Transform) Instantiate(local_audio,this.transform.position,Quaternion.identity);
					audio.audio.clip = Heavy_Impact_sounds[Random.Range(0, Heavy_Impact_sounds.Length)];
					// Impact sounds play at half the saved SFX volume.
					audio.audio.volume = 0.5f*PlayerPrefs.GetFloat("SFX_Volume", 1);
					audio.audio.Play();
				
					((Time_Destruct) audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(audio.audio.clip.length);
				}
				else {
					audio = (Transform) Instantiate(local_audio,this.transform.position,Quaternion.identity);
					audio.audio.clip = Med_Impact_sounds [Random.Range(0, Med_Impact_sounds.Length)];
					audio.audio.volume = 0.5f*PlayerPrefs.GetFloat("SFX_Volume", 1);
					audio.audio.Play();
				
					((Time_Destruct) audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(audio.audio.clip.length);
				}
			}
			else {
				audio = (Transform) Instantiate(local_audio,this.transform.position,Quaternion.identity);
				audio.audio.clip = Light_Impact_sounds[Random.Range(0, Light_Impact_sounds.Length)];
				audio.audio.volume = 0.5f*PlayerPrefs.GetFloat("SFX_Volume", 1);
				audio.audio.Play();
			
				((Time_Destruct) audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(audio.audio.clip.length);
				
			}
		}
	}
	
	public void  OnTriggerEnter ( Collider collision ) {
		if(collision.transform.name =="WaterMask") {
			
			// High drag inside water slows the ore; OnTriggerExit resets both values to 0.08.
			gameObject.rigidbody.drag = 4;
			gameObject.rigidbody.angularDrag = 4;
			// The splash faces along the ore's velocity when it enters.
			if(ready){
				Transform splash = (Transform) Instantiate(Splash,transform.position,Quaternion.identity);
				splash.rotation=Quaternion.LookRotation(rigidbody.velocity);
				Transform audio = (Transform) Instantiate(local_audio,this.transform.position,Quaternion.identity);
				audio.audio.clip = splash_sound;
				audio.audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1);
				audio.audio.Play();
				
				((Time_Destruct) audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(audio.audio.clip.length);
			}
			in_water=true;
			// Clearing sound_fx makes a break underwater silent until the ore leaves the water.
			sound_fx = null;
		}
	}
	
	public void  OnTriggerStay ( Collider collision ) {
		if(collision.transform.name =="WaterMask") {
			
			// yTop is the ore's top edge minus the water mask's bottom edge: an ore top at 3.2
			// over a mask bottom at 3.0 gives 0.2.
			var yTop = gameObject.transform.position.y + gameObject.transform.lossyScale.y/2 - (collision.transform.position.y  - collision.transform.lossyScale.y/2);
        
			// Clamped to [0, 1], so the force grows only over the first unit of overlap.
			if(yTop <=0) yTop=0;
			else if(yTop>=1) yTop=1;
		
			// Applied every physics step while inside, along Vector3.down scaled by bouyancy and
			// the overlap.
			gameObject.rigidbody.AddForce(Vector3.down*bouyancy*yTop);
			// The WaterMask's parent must carry a Water_Properties; its current is added on each
			// step.
			gameObject.rigidbody.AddForce((collision.transform.parent.GetComponent(typeof(Water_Properties)) as Water_Properties ).getCurrent());
		}
	}
	public void  OnTriggerExit ( Collider collision ) {
		if(collision.transform.name =="WaterMask") {
			
			gameObject.rigidbody.drag = 0.08f;
			gameObject.rigidbody.angularDrag = 0.08f;
			in_water=false;
			// Leaving water brings back a random break sound.
			sound_fx = break_sounds [Random.Range(0, break_sounds.Length)];
		}
	}
	
	/// <summary>
	/// Checks once per second; crossing maxY, minX or maxX calls CheckFail and removes the ore with
	/// its label.
	/// </summary>
	public IEnumerator OutOfBoundsCheck () {
		while(true) {
			yield return new WaitForSeconds(1);
			
			if(gameObject.transform.position.y > level_properties.maxY) {
				manager.CheckFail();
				Destroy(hoverText);
				Destroy(gameObject);
			}
			else if(gameObject.transform.position.x < level_properties.minX) {
				manager.CheckFail();
				Destroy(hoverText);
				Destroy(gameObject);
			}
			else if(gameObject.transform.position.x > level_properties.maxX) {
				manager.CheckFail();
				Destroy(hoverText);
				Destroy(gameObject);
			}
		}
		
	}
	
	
	public IEnumerator OnCustomMouseOver() {
		// Casts against every layer but layer 4.
		int layerMask=1 << 4;
		
		layerMask=~layerMask;	
	
		while(true){
	
			// Every hit along the mouse ray counts, so the label shows even when another object is
			// in front.
			RaycastHit[] objects = Physics.RaycastAll (Camera.main.ScreenPointToRay(Input.mousePosition), Mathf.Infinity, layerMask);
			over=false;
			foreach(RaycastHit ray in objects) {
				if (ray.transform.gameObject == gameObject) {
					over=true;
				}
			}
			
			// Only a change in hover state reparents the label.
			if(over!=on) {
		
				if(over) {
					
					// The label is detached so the ore's rotation and scale don't affect it,
					// scaled to orthographicSize/4 and placed at z 801.
					hoverText.transform.parent = null;
					hoverText.transform.localScale = new Vector3(Camera.main.orthographicSize/4,Camera.main.orthographicSize/4,0.001f);
					hoverText.transform.rotation = Quaternion.identity;
					hoverText.SetActive(true);
					hoverText.transform.position = new Vector3(transform.position.x,transform.position.y,801);
					
					on=true;
					
				}
				else {
					hoverText.transform.parent = transform;
					hoverText.SetActive(false);
					on=false;
					// After un-hovering, or while not hovered, the poll waits four frames in all;
					// while hovered the label follows every frame.
					yield return null;
					yield return null;
					yield return null;
				}
			}
			else if(on){
				
				hoverText.transform.position = new Vector3(transform.position.x,transform.position.y,801);
				hoverText.transform.localScale = new Vector3(Camera.main.orthographicSize/4,Camera.main.orthographicSize/4,0.001f);
				
			}
			else {
				yield return null;
				yield return null;
				yield return null;
			}
			
			yield return null;
			
		}
	}
	
}
