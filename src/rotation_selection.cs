/*
 * Lets the player move, rotate, delete and spawn grid-snapped tools with the mouse, and draws the
 * radial spawn menu and rotation ring. Update runs every frame: it first moves the held object
 * toward targetPosition, then reads mouse and key input. Input routes to Grab,
 * UpdateTargetPosition, Drop, RotationStrart, UpdateRotation, Delete or SpawnStart. These share
 * target, targetPosition, the mouse-button flags, legacy and spawning. Grab removes a tool from
 * the Grid and Drop adds it back, then starts DroppableTakeOver to slide it into place. Legacy
 * mode drags raycast-hit objects such as bombs or editor objects instead of grid occupants.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class rotation_selection : MonoBehaviour {

	/// <summary>
	/// Last raycast hit, used by legacy dragging and by bomb deletion; Update resets it to a
	/// default RaycastHit once a legacy drop finishes, so later transform checks in Grab see no
	/// hit.
	/// </summary>
	public RaycastHit @object;

 	/// <summary>
 	/// Screen position of whatever the GUI is currently drawn around; OnGUI refreshes it before
 	/// each use.
 	/// </summary>
 	private Vector3 screenPoint;
    /// <summary>
    /// Pixel width of one world unit, measured at depth 800, where tools sit. For example, if world
    /// x 0 maps to pixel 400 and x 1 to pixel 440, screenRef is 40 and the rotate ring is drawn 80
    /// pixels square.
    /// </summary>
    private int screenRef;

    /// <summary>
    /// True while a right-drag may rotate the target; OnGUI draws the rotate ring only while it is
    /// set, and QuickClick checks it once when it starts.
    /// </summary>
    public bool valid;
    public Vector3 worldMouse;
    /// <summary>
    /// Cursor position snapped to a half-unit grid.
    /// </summary>
    public Vector2 worldMouseInt;
    public GameObject target;
	/// <summary>
	/// Cell the held object is heading to; Update eases the object toward it, and it is also the
	/// centre of the spawn menu.
	/// </summary>
	private Vector3 targetPosition;
	
    /// <summary>
    /// When true, Update completes the current move once the target has arrived; Update and
    /// DroppableTakeOver both clear it.
    /// </summary>
    public bool dropable;
    public bool legacy;
    /// <summary>
    /// Normalized cursor-to-target direction, rebuilt each frame by UpdateRotation.
    /// </summary>
    private Vector2 unitDrag;

    /// <summary>
    /// True while the radial spawn menu is open; while it is set, left and right clicks do not grab
    /// or rotate.
    /// </summary>
    private bool spawning;
    /// <summary>
    /// Offset from the cursor to the grabbed object, added to the cursor every frame so the object
    /// does not jump to the pointer; it is reset to zero on release.
    /// </summary>
    public Vector3 mouseOffset;
    /// <summary>
    /// Records which button began the current interaction; each flag stops the other button from
    /// starting one.
    /// </summary>
    public bool l_mouse_down;
    public bool r_mouse_down;
	
	/// <summary>
	/// Prefabs that the spawn menu buttons pass to grid.StartGrid.
	/// </summary>
	public Transform ramp;
	public Transform lRamp;
	public Transform magnet;
	public Transform bridge;
	public Transform blockade;
	
	/// <summary>
	/// Opening progress of the spawn menu, eased toward 2 while open and toward 0 after closing; it
	/// drives the menu's alpha, fan angle and button distance.
	/// </summary>
	private float guiAnim;
	private bool displaySpawn;
	private float guiRot;
	
	/// <summary>
	/// Developer editor mode, toggled with E; edit_grid is toggled with G only while editing.
	/// </summary>
	private bool editing;
	private bool edit_grid;
	
	/// <summary>
	/// Marker prefab spawned at the destination cell during a left drag; clone_Grid holds the live
	/// instance until Drop or Delete destroys it.
	/// </summary>
	public Transform grid_Show;
	private Transform clone_Grid;
	
	public Input_Manager input_manager;

    public bool selected;

    private Grid grid;
    private Camera_Controller camera_controller;
    private Level_Properties lvl_properties;

	/// <summary>
	/// Button styles used while the matching stock is above zero.
	/// </summary>
	public GUIStyle rampGUI;
	public GUIStyle lRampGUI;
	public GUIStyle magnetGUI;
	public GUIStyle bridgeGUI;
	public GUIStyle blockadeGUI;
	
	/// <summary>
	/// Dimmed styles for tools whose stock is zero.
	/// </summary>
	public GUIStyle noRampGUI;
	public GUIStyle noLRampGUI;
	public GUIStyle noMagnetGUI;
	public GUIStyle noBridgeGUI;
	public GUIStyle noBlockadeGUI;
	
    public GUIStyle GUI_Rotate;
	
	/// <summary>
	/// Each array is sampled with Random.Range(0, Length) and indexed directly, so every array
	/// needs at least one clip.
	/// </summary>
	public AudioClip[] place_sounds;
	public AudioClip[] move_sounds;
	public AudioClip[] select_sounds;
	public AudioClip[] rotate_sounds;
	public AudioClip[] delete_sounds;
	public AudioClip[] invalid_sounds;
	public AudioClip[] spawn_sounds;
	public AudioClip[] close_spawn_sounds;
	
    /// <summary>
    /// Preview images shown when the cursor hovers a spawn-menu button.
    /// </summary>
    public GUIStyle ramp_preview;
    public GUIStyle Lramp_preview;
    public GUIStyle magnet_preview;
    public GUIStyle bridge_preview;
    public GUIStyle blockade_preview;
    public GUIStyle grid_preview;
	public GUIStyle grid_preview_ramp;
	public GUIStyle grid_preview_bridge;
	
	/// <summary>
	/// When false, Update skips normal input handling and allows only modifier + right-click
	/// deletion; ForceDrop sets it false.
	/// </summary>
	public bool processClicks = true;
	
	/// <summary>
	/// RigidbodyCheck declares its own local mask with the same name, so this field is not used
	/// there.
	/// </summary>
	public LayerMask layerMask;
	
	/// <summary>
	/// Caches Grid, Camera_Controller and Level_Properties from the object tagged MainCamera, and
	/// Input_Manager from this object; Update and OnGUI use them without null checks.
	/// </summary>
	public virtual void Start () 
	{  
		grid = (Grid) GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Grid));
		camera_controller = (Camera_Controller) GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Camera_Controller));
		lvl_properties = (Level_Properties) GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Level_Properties));
		input_manager = (Input_Manager) this.gameObject.GetComponent(typeof(Input_Manager));
		
		valid = false;
        // Depth 800 matches the z used for every targetPosition in this class.
        screenRef = (int)(Camera.main.WorldToScreenPoint(new Vector3(1, 0, 800)).x - Camera.main.WorldToScreenPoint(new Vector3(0, 0, 800)).x);

        dropable = false;
        l_mouse_down = false;
        r_mouse_down = false;
    }
	
	/// <summary>
	/// Moves the current target first, then processes input, so a drag started this frame begins
	/// from the object's current position.
	/// </summary>
	public virtual void Update () 
	{ 
        if(target != null)
        {
            // Legacy objects snap straight to targetPosition with no easing.
            if(legacy)
            {
				target.transform.position = targetPosition;
				
                if (dropable)
                {
                    // Clears a bomb's velocity so physics does not carry it off the cell it was
                    // placed on.
                    if (target.tag == "Bomb")
                    {
                        target.rigidbody.velocity = Vector3.zero;
                    }

                    target.transform.position = targetPosition;
                    legacy = false;
                    @object = new RaycastHit();
                    target = null;
                    dropable = false;
                }   
            }
            else
            {
                // The easing factor is Time.deltaTime * 30 / timeScale. At 60 fps with timeScale
                // 1, that is 0.5, so half the remaining distance is covered each frame. Dividing
                // by timeScale keeps the speed the same when the game is slowed.
                if (!(Mathf.Abs(Vector3.Magnitude(target.transform.position - targetPosition)) <= 0.01f))
                {
                    target.transform.position = Vector3.Lerp(target.transform.position, targetPosition, (Time.deltaTime * 30) / Time.timeScale);
                }
                else
                {

                    // Within 0.01 units the object is snapped exactly, so it settles on the cell.
                    target.transform.position = targetPosition;

                    if (dropable)
                    {
                        audio.PlayOneShot(place_sounds[Random.Range(0, place_sounds.Length)]);
                        target = null;
                        dropable = false;
                    }
                }
            }
        }
		
		if(processClicks)
		{
			//World mouse coordinates
			worldMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition) + mouseOffset;
			
			//Rounded world mouse coordinates
			worldMouseInt = new Vector2(0.5f*Mathf.Round(2*worldMouse.x), 0.5f*Mathf.Round(2*worldMouse.y));
			
			//Keyboard editing commands
			if(spawning)
				guiAnim = Mathf.Lerp(guiAnim, 2, Time.deltaTime * 8);
			else if(guiAnim > 0.1f)
				guiAnim = Mathf.Lerp(guiAnim, 0, Time.deltaTime * 12);
				
			// Editor shortcuts only work when the devMode PlayerPref is 1.
			if(PlayerPrefs.GetInt("devMode", 0) == 1)
			{
				if(Input.GetKeyDown(KeyCode.E))
				{
					// Leaving the editor resets the grid display, restores camera scrolling and
					// ends legacy mode; entering it locks scrolling and turns on legacy so Grab
					// raycasts.
					if(editing) //Toggling the editing mode and all of its functions
					{
						editing = false;
						grid.Editing(0);
						edit_grid = false;
						camera_controller.can_scroll = true;
						legacy = false;
					}
					else
					{
						camera_controller.can_scroll = false;
						editing = true;
						legacy = true;
					}
				}
				// G calls grid.Editing(2) on every press while editing, whichever way edit_grid
				// flips.
				if(Input.GetKeyDown(KeyCode.G)) //Toggling on the display of the grid in editing mode
				{
					if(editing)
					{
						grid.Editing(2);
						edit_grid = !edit_grid;
						camera_controller.can_scroll = false;
					}
				}
			}
			
			//First Mouse Button
			if (Input.GetMouseButtonDown(0)) 
			{
				// A left press grabs only when the right button is not already in use and nothing
				// is held.
				if(!spawning)
				{
					if(!r_mouse_down)
					{
						l_mouse_down = true;
						
						if(target == null)
						{
							Grab();
						}
					}
				}
				else
				{
					// While the menu is open, a click more than 3 world units from its centre
					// closes it; nearer clicks are left to the OnGUI buttons.
					if(Vector2.Distance (new Vector2(worldMouse.x, worldMouse.y), new Vector2(targetPosition.x, targetPosition.y)) > 3)
					{
						spawning = false;
						audio.PlayOneShot(close_spawn_sounds[Random.Range(0, close_spawn_sounds.Length)]);
					}
				}
			}
			// While the left button is held, the destination follows the cursor every frame.
			if(Input.GetMouseButton(0)) 
			{
				if(l_mouse_down)
				{
					UpdateTargetPosition();
				}
			}
			// On release, a left-started drag is dropped; scrolling returns outside the editor and
			// the grab offset is cleared.
			if (Input.GetMouseButtonUp(0))
			{
				if(!spawning)
				{
					if(l_mouse_down)
					{
						Drop ();
					}
				}
				
				if(!editing)
					camera_controller.can_scroll = true;
				l_mouse_down = false;
				mouseOffset = new Vector3(0,0,0);
			}
			
			//Second Mouse Button
			if (Input.GetMouseButtonDown(1)) 
			{
				if(!spawning)
				{
					if(!l_mouse_down)
					{
						r_mouse_down = true;
						
						if(target == null)
						{	
							Grab();
						}
					}
				
					if(Input.GetKey(input_manager.modifier) || Input.GetKey(input_manager.alt_mod))
						Delete();
					else if(target != null && r_mouse_down)
						RotationStrart();
				}
				else
				{
					// A right click while the menu is open always closes it.
					spawning = false;
					audio.PlayOneShot(close_spawn_sounds[Random.Range(0, close_spawn_sounds.Length)]);
				}
			}
			// Rotation follows the cursor each frame while the right button is held.
			if(Input.GetMouseButton(1)) 
			{
				if(!spawning && r_mouse_down)
				{
					UpdateRotation();   
				}
			}
			// The right release puts the object back in the grid and hides the rotate ring.
			if (Input.GetMouseButtonUp(1))
			{
				if(!spawning && r_mouse_down)
					Drop ();
				
				valid = false;
				r_mouse_down = false;
			}
		}
		else
		{
			// With click processing off, the menu closes at once. Modifier + right click still
			// grabs and deletes directly, and clearing target afterwards keeps anything from being
			// dragged.
			spawning = false;
			guiAnim = 0;
			
			if (Input.GetMouseButtonDown(1)) 
			{
				if(Input.GetKey(input_manager.modifier) || Input.GetKey(input_manager.alt_mod))
				{
					Grab();
					Delete();
					target = null;
				}
			}
		}
	}
	
    /// <summary>
    /// Ends any interaction immediately: it turns off click processing until something sets
    /// processClicks again, drops the held target and clears the button flags and offset.
    /// </summary>
    public virtual void ForceDrop()
    {
        processClicks = false;
        Drop();

        l_mouse_down = false;
        r_mouse_down = false;

        if(!editing)
			camera_controller.can_scroll = true;
        mouseOffset = new Vector3(0, 0, 0);
    }
	
	/// <summary>
	/// Draws the editor banner, the rotate ring around a rotatable target, and the radial spawn
	/// menu around targetPosition.
	/// </summary>
	public virtual void OnGUI() 
	{ 
	
		//Editing Status;
		
		if(editing)
		{
			GUI.color = Color.red;
			GUI.Box (new Rect(Screen.width*0.4f, 0, Screen.width*0.2f, Screen.height*0.05f), "EDITOR MODE ACTIVE");
		}

		//Manual Rotation GUI
		
        if (valid)
        {
            screenPoint = Camera.main.WorldToScreenPoint(target.transform.position);
            // Recomputed each frame so the ring keeps one world unit of radius as the camera
            // zooms; GUI y is flipped with Screen.height because screen and GUI origins differ.
            screenRef = (int)(Camera.main.WorldToScreenPoint(new Vector3(1, 0, 800)).x - Camera.main.WorldToScreenPoint(new Vector3(0, 0, 800)).x);
            GUI.Box(new Rect(screenPoint.x - screenRef, Screen.height - screenPoint.y - screenRef, screenRef * 2, screenRef * 2), "", GUI_Rotate);
            
        }
        // The menu is drawn while opening and while fading out, as long as guiAnim is above 0.1.
        if (guiAnim > 0.1f)
        {
         	
 			Color GUIColor;
        	
        	// Create shell
			
			GUIColor = GUI.color;
        	// Alpha follows guiAnim - 0.5; for example, guiAnim 0.6 gives alpha 0.1.
        	GUIColor.a = guiAnim - 0.5f;
        	GUI.color = GUIColor;
			
			// 360 / 18 is integer 20, so guiRot is 20 * guiAnim, which is about 40 degrees when
			// fully open. The five buttons are fanned at -2, -1, 0, +1 and +2 steps around the
			// pivot: about -80 to +80 degrees.
			guiRot = (360 / 18) * guiAnim;
			screenPoint = Camera.main.WorldToScreenPoint(targetPosition);
            // Measured at targetPosition so the button size matches the zoom at the menu's cell.
            screenRef = (int)(Camera.main.WorldToScreenPoint(targetPosition + new Vector3(1, 0, 0)).x - Camera.main.WorldToScreenPoint(targetPosition).x);
			bool found = false;
			
			// found starts true until guiAnim reaches 0.9, so hover previews wait until the menu
			// is mostly open. Once set, it limits previews to one per frame and stops the fallback
			// grid preview at the end.
			if(guiAnim < 0.9f)
				found = true;
			
			// The first slot is rotated -2 steps; each button rect sits above the pivot by
			// screenRef * guiAnim, so the buttons move outward as the menu opens.
			GUIUtility.RotateAroundPivot(-2 * guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
			if(lvl_properties.bridgeStock > 0) 
			{
				if(GUI.Button(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f), ""+lvl_properties.bridgeStock+"", bridgeGUI)) 
				{
					// StartGrid reports success; stock is decremented and the menu closed only on
					// success, and a failure plays the invalid sound.
					if(grid.StartGrid(new Vector2(targetPosition.x, targetPosition.y), bridge, new Vector3(0, 0, 180))) 
					{
						lvl_properties.bridgeStock--;
						spawning = false;
						audio.PlayOneShot(place_sounds[Random.Range(0, place_sounds.Length)]);
					} else {
						audio.PlayOneShot(invalid_sounds[Random.Range(0, invalid_sounds.Length)]);
					}
				}
				
				if(!found)
				{
					// The hover test uses the same rect as the button.
					if(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f).Contains(Event.current.mousePosition))
					{
						GUIUtility.RotateAroundPivot(2 * guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
						GUI.Box (new Rect(screenPoint.x - screenRef * 1.5f, Screen.height - screenPoint.y - screenRef * 0.5f, screenRef * 3, screenRef * 1.5f), "", grid_preview_bridge);
						GUIColor = GUI.color;
						// Previews are drawn 0.4 more transparent, then alpha is restored to
						// guiAnim - 0.5.
						GUIColor.a -= 0.4f;
						GUI.color = GUIColor;
						GUI.Box(new Rect(screenPoint.x - screenRef, Screen.height - screenPoint.y - screenRef, screenRef * 2, screenRef * 1.5f), "", bridge_preview);
						
						GUIColor = GUI.color;
        				GUIColor.a = guiAnim - 0.5f;
        				GUI.color = GUIColor;
					
						GUIUtility.RotateAroundPivot(-2 * guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
						found = true;
					}
				}
			}
			else
			{
				// With no stock, a dimmed button labelled 0 is still drawn in the slot and only
				// plays the invalid sound.
				GUIColor = GUI.color;
				GUIColor.a -= 0.4f;
				GUI.color = GUIColor;
				
				if(GUI.Button(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f), "0", noBridgeGUI)) 
				{
					audio.PlayOneShot(invalid_sounds[Random.Range(0, invalid_sounds.Length)]);
				}
				
				GUIColor = GUI.color;
        		GUIColor.a = guiAnim - 0.5f;
        		GUI.color = GUIColor;
			}
				
			// Each later slot rotates one more step from the previous one.
			GUIUtility.RotateAroundPivot(guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
			if(lvl_properties.lRampStock > 0) 
			{
				if(GUI.Button(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f), ""+lvl_properties.lRampStock+"", lRampGUI)) 
				{
					// The spawn cell is re-snapped to the half-unit grid with the same rounding
					// used for worldMouseInt.
					if(grid.StartGrid(new Vector2(0.5f*Mathf.Round(2*targetPosition.x), 0.5f*Mathf.Round(2*targetPosition.y)), lRamp, new Vector3(0, 0, 180))) 
					{
						lvl_properties.lRampStock--;
						spawning = false;
						audio.PlayOneShot(place_sounds[Random.Range(0, place_sounds.Length)]);
					} else {
						audio.PlayOneShot(invalid_sounds[Random.Range(0, invalid_sounds.Length)]);
					}
				}
				
				if(!found)
				{
					if(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f).Contains(Event.current.mousePosition))
					{
						GUIUtility.RotateAroundPivot(guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
						GUI.Box (new Rect(screenPoint.x - screenRef, Screen.height - screenPoint.y - screenRef, screenRef * 2, screenRef * 2), "", grid_preview);
					
						GUIColor = GUI.color;
						GUIColor.a -= 0.4f;
						GUI.color = GUIColor;
					
						GUI.Box(new Rect(screenPoint.x - screenRef * 0.6f, Screen.height - screenPoint.y - screenRef * 0.6f, screenRef * 1.2f, screenRef * 1.2f), "", Lramp_preview);
					
						GUIColor = GUI.color;
        				GUIColor.a = guiAnim - 0.5f;
        				GUI.color = GUIColor;
					
						GUIUtility.RotateAroundPivot(-1 * guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
						found = true;
					}
				}
			}
			else
			{
				GUIColor = GUI.color;
				GUIColor.a -= 0.4f;
				GUI.color = GUIColor;
				
				if(GUI.Button(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f), "0", noLRampGUI)) 
				{
					audio.PlayOneShot(invalid_sounds[Random.Range(0, invalid_sounds.Length)]);
				}
				
				GUIColor = GUI.color;
        		GUIColor.a = guiAnim - 0.5f;
        		GUI.color = GUIColor;
			}
			
			GUIUtility.RotateAroundPivot(guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
			if(lvl_properties.rampStock > 0) 
			{
				if(GUI.Button(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f), ""+lvl_properties.rampStock+"", rampGUI)) 
				{
					if(grid.StartGrid(new Vector2(0.5f*Mathf.Round(2*targetPosition.x), 0.5f*Mathf.Round(2*targetPosition.y)), ramp, new Vector3(0, 0, 180))) 
					{
						lvl_properties.rampStock--;
						spawning = false;
						audio.PlayOneShot(place_sounds[Random.Range(0, place_sounds.Length)]);
					} else {
						audio.PlayOneShot(invalid_sounds[Random.Range(0, invalid_sounds.Length)]);
					}
				}
				
				if(!found)
				{
					if(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f).Contains(Event.current.mousePosition))
					{
						// The middle slot sits at 0 degrees, so its preview needs no rotation.
						GUI.Box (new Rect(screenPoint.x - screenRef, Screen.height - screenPoint.y - screenRef * 0.5f, screenRef * 2, screenRef * 1.5f), "", grid_preview_ramp);

						GUIColor = GUI.color;
						GUIColor.a -= 0.4f;
						GUI.color = GUIColor;
					
						GUI.Box(new Rect(screenPoint.x - screenRef * 0.5f, Screen.height - screenPoint.y - screenRef * 0.5f, screenRef, screenRef), "", ramp_preview);
					
						GUIColor = GUI.color;
        				GUIColor.a = guiAnim - 0.5f;
        				GUI.color = GUIColor;
						
						found = true;
					}
				}
			}
			else
			{
				GUIColor = GUI.color;
				GUIColor.a -= 0.4f;
				GUI.color = GUIColor;
				
				if(GUI.Button(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f), "0", noRampGUI)) 
				{
					audio.PlayOneShot(invalid_sounds[Random.Range(0, invalid_sounds.Length)]);
				}
				
				GUIColor = GUI.color;
        		GUIColor.a = guiAnim - 0.5f;
        		GUI.color = GUIColor;
			}
			
			GUIUtility.RotateAroundPivot(guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
			if(lvl_properties.magnetStock > 0) 
			{
				if(GUI.Button(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f), ""+lvl_properties.magnetStock+"", magnetGUI)) 
				{
					if(grid.StartGrid(new Vector2(0.5f*Mathf.Round(2*targetPosition.x), 0.5f*Mathf.Round(2*targetPosition.y)), magnet, new Vector3(0, 0, 180))) 
					{
						lvl_properties.magnetStock--;
						spawning = false;
						audio.PlayOneShot(place_sounds[Random.Range(0, place_sounds.Length)]);
					} else {
						audio.PlayOneShot(invalid_sounds[Random.Range(0, invalid_sounds.Length)]);
					}
				}
				
				if(!found)
				{
					if(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f).Contains(Event.current.mousePosition))
					{
						// The magnet slot sits at +1 step, so the preview is unrotated by -1 and
						// re-rotated by +1.
						GUIUtility.RotateAroundPivot(-1 * guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
						GUI.Box (new Rect(screenPoint.x - screenRef, Screen.height - screenPoint.y - screenRef, screenRef * 2, screenRef * 2), "", grid_preview);
					
						GUIColor = GUI.color;
						GUIColor.a -= 0.4f;
						GUI.color = GUIColor;
					
						GUI.Box(new Rect(screenPoint.x - screenRef * 0.6f, Screen.height - screenPoint.y - screenRef * 0.525f, screenRef * 1.2f, screenRef * 1.05f), "", magnet_preview);
						
						GUIColor = GUI.color;
        				GUIColor.a = guiAnim - 0.5f;
        				GUI.color = GUIColor;
					
						GUIUtility.RotateAroundPivot(guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
						found = true;
					}

				}
			}
			else
			{
				GUIColor = GUI.color;
				GUIColor.a -= 0.4f;
				GUI.color = GUIColor;
				
				if(GUI.Button(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f), "0", noMagnetGUI)) 
				{
					audio.PlayOneShot(invalid_sounds[Random.Range(0, invalid_sounds.Length)]);
				}
				
				GUIColor = GUI.color;
        		GUIColor.a = guiAnim - 0.5f;
        		GUI.color = GUIColor;
			}
				
			GUIUtility.RotateAroundPivot(guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
			if(lvl_properties.blockadeStock > 0) 
			{
				if(GUI.Button(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f), ""+lvl_properties.blockadeStock+"", blockadeGUI)) 
				{
					if(grid.StartGrid(new Vector2(0.5f*Mathf.Round(2*targetPosition.x), 0.5f*Mathf.Round(2*targetPosition.y)), blockade, new Vector3(0, 0, 180))) 
					{
						lvl_properties.blockadeStock--;
						spawning = false;
						audio.PlayOneShot(place_sounds[Random.Range(0, place_sounds.Length)]);
					} else {
						audio.PlayOneShot(invalid_sounds[Random.Range(0, invalid_sounds.Length)]);
					}
				}
				
				if(!found)
				{
					if(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f).Contains(Event.current.mousePosition))
					{
						// The blockade slot sits at +2 steps.
						GUIUtility.RotateAroundPivot(-2 * guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
						GUI.Box (new Rect(screenPoint.x - screenRef, Screen.height - screenPoint.y - screenRef, screenRef * 2, screenRef * 2), "", grid_preview);
					
						GUIColor = GUI.color;
						GUIColor.a -= 0.4f;
						GUI.color = GUIColor;
					
						GUI.Box(new Rect(screenPoint.x - screenRef * 0.7f, Screen.height - screenPoint.y - screenRef * 0.65f, screenRef * 1.4f, screenRef * 1.3f), "", blockade_preview);
						
						GUIColor = GUI.color;
        				GUIColor.a = guiAnim - 0.5f;
        				GUI.color = GUIColor;
					
						GUIUtility.RotateAroundPivot(2 * guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
						found = true;
					}
				}
			}
			else
			{
				GUIColor = GUI.color;
				GUIColor.a -= 0.4f;
				GUI.color = GUIColor;
				
				if(GUI.Button(new Rect(screenPoint.x - screenRef * 0.75f, Screen.height - screenPoint.y - screenRef * 0.75f - screenRef * guiAnim, screenRef * 1.5f, screenRef * 1.5f), "0", noBlockadeGUI)) 
				{
					audio.PlayOneShot(invalid_sounds[Random.Range(0, invalid_sounds.Length)]);
				}
				
				GUIColor = GUI.color;
        		GUIColor.a = guiAnim - 0.5f;
        		GUI.color = GUIColor;
			}
			// The steps were -2, +1, +1, +1, +1, so -2 returns the GUI matrix to a net rotation of
			// zero.
			GUIUtility.RotateAroundPivot(-2 * guiRot, new Vector2(screenPoint.x, Screen.height - screenPoint.y));
			
			// Shows the plain cell outline when no button is hovered.
			if(!found)
				GUI.Box (new Rect(screenPoint.x - screenRef, Screen.height - screenPoint.y - screenRef, screenRef * 2, screenRef * 2), "", grid_preview);
		}

	}
	
	/// <summary>
	/// Finds what is under the cursor. A Grid occupant is picked up and removed from the grid;
	/// otherwise a raycast hit may start a legacy drag, and an empty valid cell may open the spawn
	/// menu.
	/// </summary>
	public virtual void Grab() 
	{
		int layerGrid = 16;
		// ~16 sets every bit except bit 4, so these raycasts ignore layer 4 only.
		layerGrid = ~layerGrid;
		
		worldMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);            
		        
        // This lookup uses Floor, not Round; for example, x = 1.3 gives floor(2.6) = 2, which is
        // 1.0.
        worldMouseInt = new Vector2(0.5f*Mathf.Floor(2*worldMouse.x), 0.5f*Mathf.Floor(2*worldMouse.y));
		target = grid.GetGrid(worldMouseInt);

        //Deals with legacy dragging
        if (legacy)
        {
            // Legacy mode always raycasts; otherwise only a held modifier does. Without a raycast,
            // @object keeps whatever it held before.
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out @object, 20, layerGrid);
        }
        else
        {
            if (Input.GetKey(input_manager.modifier) || Input.GetKey(input_manager.alt_mod))
                Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out @object, 20, layerGrid);
        }
		
		if(target != null)
		{
			camera_controller.can_scroll = false;
            // The object holds its place until the drag moves it. Removing it from the grid frees
            // its cell, so GetValid treats that cell as empty during the drag.
            targetPosition = target.transform.position;
            grid.RemoveGrid(target);

            // The offset is measured on the z = 800 plane. The +0.25 before Floor makes positions
            // within a quarter cell below a boundary round up: 2x = 2.8 becomes 3.05, floors to 3,
            // and gives 1.5.
            mouseOffset = target.transform.position - new Vector3(worldMouse.x, worldMouse.y, 800);
            worldMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition) + mouseOffset;

            worldMouseInt = new Vector2(0.5f * Mathf.Floor(2 * worldMouse.x + 0.25f), 0.5f * Mathf.Floor(2 * worldMouse.y + 0.25f));
			
			if(l_mouse_down)
			{
				// Left drags only: a marker is spawned and the colliders under the child named
				// "collider" are disabled. That child must exist. Drop re-enables the colliders
				// when it destroys the marker.
				clone_Grid = (Transform) Instantiate(grid_Show, targetPosition, Quaternion.Euler(0, 0, 0));
				
				Component[] componentsInChildren = target.transform.Find("collider").GetComponentsInChildren(typeof(Collider));
				foreach (Collider c in componentsInChildren) 
				{
				    c.enabled = false;
				}
			}

			// The move sound is muted while either Shift key is held.
			if(!Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift))
           		audio.PlayOneShot(move_sounds[Random.Range(0, move_sounds.Length)]);
		}
		else if(@object.transform != null) 
		{
			// In the editor, outside grid mode, the raycast is redone against all layers and the
			// hit object is dragged directly.
			if(editing && !edit_grid) //Allow for legacy selection/movement in editing mode
			{
				camera_controller.can_scroll = false;
				Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out @object, 20);
				legacy = true;
				print("legacy");
				LegacyGrab();
			}
			
            if(@object.transform.gameObject.tag == "Bomb")
            {
                Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out @object, 20 , layerGrid); // Calling this method again makes the bomb legacy grab work
                legacy = true;
            }
		}
		else if(grid.GetValid(worldMouseInt) && !editing) 
		{
				if(Input.GetMouseButton(1) && !Input.GetKey(input_manager.modifier) && !Input.GetKey(input_manager.alt_mod))
				    SpawnStart();
		}
	}
	
	/// <summary>
	/// Starts a legacy drag of the raycast hit at the snapped cursor cell and hides the rotate
	/// ring.
	/// </summary>
	public virtual void LegacyGrab() 
	{
			targetPosition = new Vector3(worldMouseInt.x, worldMouseInt.y, 800);
			target = @object.transform.gameObject;
			valid = false;
				
	}
	
	/// <summary>
	/// Returns true when none of the sample spheres overlap layers 11 or 15 (mask 2048 | 32768).
	/// The spheres have radius 0.2 and sit at ±0.25 offsets around pos. Ramps and bridges check
	/// only the two upper points; every other tool checks all four. For example, a ramp at (2, 3)
	/// tests (1.75, 3.25) and (2.25, 3.25).
	/// </summary>
	public virtual bool RigidbodyCheck(Vector3 pos) 
	{
		int layerMask = 1 << 15 | 1 << 11;
				
        if(target.name == "ramp_prefab(Clone)" || target.name == "bridge(Clone)") 
		{
			if(!Physics.CheckSphere(new Vector3(pos.x - 0.25f, pos.y + 0.25f, 800), 0.2f, layerMask) && !Physics.CheckSphere(new Vector3(pos.x + 0.25f, pos.y + 0.25f, 800), 0.2f, layerMask)) 
			{
					return true;
			}
		
		} else {
			if(!Physics.CheckSphere(new Vector3(pos.x - 0.25f, pos.y + 0.25f, 800), 0.2f, layerMask) && !Physics.CheckSphere(new Vector3(pos.x + 0.25f, pos.y + 0.25f, 800), 0.2f, layerMask) 
				&& !Physics.CheckSphere(new Vector3(pos.x - 0.25f, pos.y - 0.25f, 800), 0.2f, layerMask) && !Physics.CheckSphere(new Vector3(pos.x + 0.25f, pos.y - 0.25f, 800), 0.2f, layerMask)) 
			{
					return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// In legacy mode, the destination follows the snapped cursor. Otherwise the held tool jumps to
	/// the cursor cell if Grid and RigidbodyCheck both accept it. If not, it creeps toward the
	/// cursor along the axes.
	/// </summary>
	public virtual void UpdateTargetPosition() 
	{
		if(legacy)
		{
            // Ignore Legacy Detection for bombs while not in editing mode
            if(@object.transform.gameObject.tag != "Bomb" || editing)
            {
                 target = @object.transform.gameObject;
		
			    if(new Vector2(0.5f*Mathf.Round(2*target.transform.position.x), 0.5f*Mathf.Round(2*target.transform.position.y)) != worldMouseInt)
				    targetPosition = new Vector3(worldMouseInt.x, worldMouseInt.y, 800);
            }

           
		}
		else if(target != null)
		{
			Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			if(targetPosition != (Vector3)worldMouseInt)
			{
				// A direct jump needs both a free grid cell and no overlapping physics objects.
				if(grid.GetValid(worldMouseInt, target)) 
				{
				
					if(RigidbodyCheck(new Vector3(worldMouseInt.x, worldMouseInt.y, 800))) 
					{
							targetPosition = new Vector3(worldMouseInt.x, worldMouseInt.y, 800);
					}
				} else {
				
					// Tries steps of 0.5 * i toward the cursor, up to 19 steps: x first, then y,
					// from the already-updated x. The first success ends the loop through i = 99.
					// For example, from (1, 1) toward a blocked (3, 1), i = 1 tests (1.5, 1). If
					// that is free, the tool moves there and the next frame continues from it.
					for(int i = 1; i < 20; i++) 
					{
						bool found = false;
					
						if(0.5f * i <= Mathf.Abs(worldMouseInt.x - targetPosition.x)) 
						{
							if(grid.GetValid(new Vector2(targetPosition.x, targetPosition.y) + (0.5f * i) * (new Vector2(worldMouseInt.x - targetPosition.x, 0)).normalized, target)) 
							{
								if(RigidbodyCheck(new Vector3((new Vector2(targetPosition.x, targetPosition.y) + (0.5f * i) * (new Vector2(worldMouseInt.x - targetPosition.x, 0)).normalized).x, targetPosition.y, 800))) 
								{
									targetPosition = new Vector3((new Vector2(targetPosition.x, targetPosition.y) + (0.5f * i) * (new Vector2(worldMouseInt.x - targetPosition.x, 0)).normalized).x, targetPosition.y, 800);
									found = true;
								}
							}
						}
					
						if(0.5f * i <= Mathf.Abs(worldMouseInt.y - targetPosition.y)) 
						{
							if(grid.GetValid(new Vector2(targetPosition.x, targetPosition.y) + (0.5f * i) * (new Vector2(0, (worldMouseInt.y - targetPosition.y))).normalized, target)) 
							{
								if(RigidbodyCheck(new Vector3(targetPosition.x, (new Vector2(targetPosition.x, targetPosition.y) + (0.5f * i) * (new Vector2(0, (worldMouseInt.y - targetPosition.y))).normalized).y, 800))) 
								{
									targetPosition = new Vector3(targetPosition.x, (new Vector2(targetPosition.x, targetPosition.y) + (0.5f * i) * (new Vector2(0, (worldMouseInt.y - targetPosition.y))).normalized).y, 800);
									found = true;
								}
							}
						}
					
						if(found)
							i = 99;
					}
				}
			}

			// The marker follows the destination cell.
			if(clone_Grid != null)
				clone_Grid.position = targetPosition;
		}
	}
	
	/// <summary>
	/// Opens the spawn menu centred on the snapped cell where Grab found the free spot.
	/// </summary>
	public virtual void SpawnStart() 
	{
			audio.PlayOneShot(spawn_sounds[Random.Range(0, spawn_sounds.Length)]);
		
			targetPosition = new Vector3(worldMouseInt.x, worldMouseInt.y, 800);
			spawning = true;
		
	}
	
	/// <summary>
	/// Legacy bombs are refunded and deregistered through Game_Manager on this object, not
	/// destroyed here. Other legacy objects are removed from the grid and destroyed. A held grid
	/// tool returns one unit of the stock matching its instantiated name, is destroyed, and its
	/// marker is removed.
	/// </summary>
	public virtual void Delete() 
	{
		if(legacy)
		{
            if (@object.transform.gameObject.tag == "Bomb")
            {
                audio.PlayOneShot(delete_sounds[Random.Range(0, delete_sounds.Length)]);
                camera_controller.can_scroll = true;
                ((Game_Manager)this.gameObject.GetComponent(typeof(Game_Manager))).RefundBomb(@object.transform.gameObject);
                ((Game_Manager)this.gameObject.GetComponent(typeof(Game_Manager))).DeregisterBomb(@object.transform.gameObject);
                legacy = false;
            }
            else
            {
                valid = false;
                grid.RemoveGrid(@object.transform.gameObject);
                Destroy(@object.transform.gameObject);
                legacy = false;
            }
			
		} else if(target != null) {
			
    		if(target.name == "ramp_prefab(Clone)") 
				lvl_properties.rampStock++;
    		else if(target.name == "lRamp_prefab(Clone)") 
				lvl_properties.lRampStock++;
    		else if(target.name == "magnet_prefab(Clone)") 
				lvl_properties.magnetStock++;
    		else if(target.name == "bridge(Clone)") 
				lvl_properties.bridgeStock++;
    		else if(target.name == "blockade(Clone)") 
				lvl_properties.blockadeStock++;
	
			
			camera_controller.can_scroll = true;
			audio.PlayOneShot(delete_sounds[Random.Range(0, delete_sounds.Length)]);
			grid.RemoveGrid(target.transform.gameObject);
			Destroy(target.transform.gameObject);
			
			if(clone_Grid != null)
			{
				Destroy(clone_Grid.gameObject);
				clone_Grid = null;
			}
		}
	}
	
	/// <summary>
	/// Refunds and destroys a given tool by name, matched the same way; it plays no sound and does
	/// not touch scrolling or the held target.
	/// </summary>
	public virtual void Delete(GameObject tool) 
	{
    	if(tool.name == "ramp_prefab(Clone)") 
			lvl_properties.rampStock++;
    	else if(tool.name == "lRamp_prefab(Clone)") 
			lvl_properties.lRampStock++;
    	else if(tool.name == "magnet_prefab(Clone)") 
			lvl_properties.magnetStock++;
    	else if(tool.name == "bridge(Clone)") 
			lvl_properties.bridgeStock++;
    	else if(tool.name == "blockade(Clone)") 
			lvl_properties.blockadeStock++;
		
		
		grid.RemoveGrid(tool);
		Destroy(tool);
	}

	/// <summary>
	/// Only objects tagged Placed or Tool react. Bridges and blockades get valid false, so they
	/// neither drag-rotate nor quick-rotate. The coroutine is stopped by name first, so only one
	/// QuickClick watches at a time, here for button 1.
	/// </summary>
	public virtual void RotationStrart() { //enables rotations and quick-click
		if(target.tag == "Placed" || target.tag == "Tool") 
		{
			
			valid = true;
			if(target.transform.name == "bridge(Clone)" || target.transform.name == "blockade(Clone)")
				valid = false;
			
			StopCoroutine("QuickClick");
			StartCoroutine("QuickClick", new object[] { 1, target });
		}
	}
	
	/// <summary>
	/// unitDrag matches an axis only when the cursor cell differs from the target cell along
	/// exactly one axis. For example, target (2, 2) with cursor (3, 2) gives (1, 0), which sets 90
	/// degrees. Diagonal or same-cell drags match no branch.
	/// </summary>
	public virtual void UpdateRotation() 
	{
		if(valid) 
		{
			//Unit drag normal direction
			unitDrag = new Vector2(worldMouseInt.x - 0.5f*Mathf.Round(2*target.transform.position.x), worldMouseInt.y - 0.5f*Mathf.Round(2*target.transform.position.y)).normalized;
			    
			// General tools rotate in 90-degree steps about z; any axis drag also cancels
			// QuickClick, so the release does not add another turn.
			if(target.transform.name != "ramp_prefab(Clone)" && target.transform.name != "bridge(Clone)" && target.transform.name != "blockade(Clone)") 
				{
					
					if(unitDrag == new Vector2(1, 0)) 
					{
						StopCoroutine("QuickClick");
						
						if(target.transform.rotation != Quaternion.Euler(0, 0, 90)) 
						{
							target.transform.rotation = Quaternion.Euler(0, 0, 90);
							audio.PlayOneShot(rotate_sounds[Random.Range(0, rotate_sounds.Length)]);
						}
					} else if(unitDrag == new Vector2(-1, 0)) 
					{
						StopCoroutine("QuickClick");
						
						if(target.transform.rotation != Quaternion.Euler(0, 0, 270)) 
						{
							target.transform.rotation = Quaternion.Euler(0, 0, 270);
							audio.PlayOneShot(rotate_sounds[Random.Range(0, rotate_sounds.Length)]);
						}
					} else if(unitDrag == new Vector2(0, -1)) 
					{
						StopCoroutine("QuickClick");
						
						if(target.transform.rotation != Quaternion.Euler(0, 0, 0)) 
						{
							target.transform.rotation = Quaternion.Euler(0, 0, 0);
							audio.PlayOneShot(rotate_sounds[Random.Range(0, rotate_sounds.Length)]);
						}
					} else if(unitDrag == new Vector2(0, 1)) 
					{
						StopCoroutine("QuickClick");
						
						if(target.transform.rotation != Quaternion.Euler(0, 0, 180)) 
						{
							target.transform.rotation = Quaternion.Euler(0, 0, 180);
							audio.PlayOneShot(rotate_sounds[Random.Range(0, rotate_sounds.Length)]);
						}
					}
					
				} else if(target.transform.name == "ramp_prefab(Clone)") {
					if(unitDrag == new Vector2(1, 0)) 
					{
						StopCoroutine("QuickClick");
						
						if(target.transform.rotation != Quaternion.Euler(0, 180, 180)) 
						{
							target.transform.rotation = Quaternion.Euler(0, 180, 180);
							target.transform.localScale = new Vector3(1, 1, -0.001f);
							audio.PlayOneShot(rotate_sounds[Random.Range(0, rotate_sounds.Length)]);
						}
					} else if(unitDrag == new Vector2(-1, 0)) 
					{
						StopCoroutine("QuickClick");
						
						if(target.transform.rotation != Quaternion.Euler(0, 0, 180)) 
						{
							target.transform.rotation = Quaternion.Euler(0, 0, 180);
							target.transform.localScale = new Vector3(1, 1, 0.001f);
							audio.PlayOneShot(rotate_sounds[Random.Range(0, rotate_sounds.Length)]);
						}
					}
				}
		}
	}
	
	/// <summary>
	/// Re-registers Tool- or Placed-tagged objects at the snapped destination and starts
	/// DroppableTakeOver to slide the object there. It re-enables colliders only when a marker
	/// exists, which happens only after a left drag, and then releases target.
	/// </summary>
	public virtual void Drop() 
	{
		    if (target != null) 
			{
		        // Only tools tagged Tool or Placed are registered back into the grid on drop.
		        if(target.tag=="Tool" || target.tag=="Placed")
					grid.AddGrid(new Vector2(0.5f*Mathf.Round(2*targetPosition.x), 0.5f*Mathf.Round(2*targetPosition.y)), target);

				valid = false;
				StartCoroutine("DroppableTakeOver", new object[] { target, targetPosition });
				
				if(clone_Grid != null)
				{
					Destroy(clone_Grid.gameObject);
					clone_Grid = null;
				
					Component[] componentsInChildren = target.transform.Find("collider").GetComponentsInChildren(typeof(Collider));
					foreach (Collider c in componentsInChildren) {
					    c.enabled = true;
					}
				}

				target = null;
		    }
	}
	
	/// <summary>
	/// Eases the dropped object toward its saved position with the same frame-rate-scaled factor as
	/// Update, snaps it once within 0.01 units, then plays the place sound and clears dropable.
	/// </summary>
	public virtual System.Collections.IEnumerator DroppableTakeOver(object[] @params) 
	{
		GameObject oldTarget = @params[0] as GameObject;
		Vector3 oldT_position = (Vector3)@params[1];
		
		while(Mathf.Abs(Vector3.Magnitude(oldTarget.transform.position - oldT_position)) > 0.01f) 
		{ 
			oldTarget.transform.position = Vector3.Lerp(oldTarget.transform.position, oldT_position, (Time.deltaTime * 30) / Time.timeScale);
			yield return null;
		}
		
		oldTarget.transform.position = oldT_position;
		audio.PlayOneShot(place_sounds[Random.Range(0, place_sounds.Length)]);
		oldTarget = null;
		dropable = false;
	}
	
	//Quick-Click, rotates the target when the button is released within a quarter second
	public virtual System.Collections.IEnumerator QuickClick(object[] @params) 
	{
		int mouseButton = (int)@params[0];
		GameObject oldTarget = @params[1] as GameObject;
		
		bool watching = true;
		float quickTime = Time.time;
		
		if(valid) 
		{
			while(watching) 
			{
				if(Input.GetMouseButtonUp(mouseButton)) 
				{
					if(oldTarget.transform.name != "ramp_prefab(Clone)")
					{
						oldTarget.transform.rotation = Quaternion.Euler(0, 0, oldTarget.transform.rotation.eulerAngles.z + 90);
						audio.PlayOneShot(rotate_sounds[Random.Range(0, rotate_sounds.Length)]);
					} else {
						Vector3 scale = oldTarget.transform.localScale;
						scale.z = scale.z * -1;
						oldTarget.transform.localScale = scale;
						oldTarget.transform.rotation = Quaternion.Euler(0, oldTarget.transform.rotation.eulerAngles.y + 180, 180);
						audio.PlayOneShot(rotate_sounds[Random.Range(0, rotate_sounds.Length)]);
					}
				}
				
				// For example, a watch started at time 10.0 ends on the first frame after 10.25.
				if(Time.time > quickTime + 0.25f)
					watching = false;
					
				yield return null;
			}
		}
	}
}
