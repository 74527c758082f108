/*
 * Runs a level's play screen: it draws the in-game GUI, spawns placeable pieces from a sliding
 * tray, tracks live bombs to choose the one whose fuse shows red, and handles pause and victory.
 * Each frame, Update moves the tray and re-arms spawning. OnGUI draws whichever screen the
 * victory, menu and running flags select, using the boxX and boxY offsets that Update animates.
 * RegisterBomb and DeregisterBomb maintain a twelve-slot registry, and both finish by calling
 * UpdateRedFuse, which rescans it. CheckVictory counts objects tagged Ore and, on a win, starts
 * PauseFade, which eases Time.timeScale down to 0; PauseQuick instead toggles the scale between 1
 * and 0 directly.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ai : MonoBehaviour {
	
	/// <summary>
	/// Start finds this on the main camera; OnGUI reads only its next_level, when the Next Level
	/// button is pressed.
	/// </summary>
	public Level_Properties level_properties;
	
	/// <summary>
	/// True while play is live. PauseQuick and the win screen set it false; OnGUI then draws the
	/// pause or win box instead of the tray, and Update restarts this object's audio clip whenever
	/// it stops.
	/// </summary>
	public bool running = true;
	/// <summary>
	/// Only CheckVictory sets this. Once it is true, Update ignores Escape and OnGUI draws the win
	/// box on every pass.
	/// </summary>
	public bool victory;

	public AudioClip BGM;

	/// <summary>
	/// Top edge of the sliding tray, in pixels. It rests at four fifths of the screen height when
	/// shown and at the full height when hidden; Update moves it between the two.
	/// </summary>
	public int boxY;
	/// <summary>
	/// Horizontal page offset of the tray contents. It runs from 0 for the first page to minus the
	/// screen width for the second. Buttons whose x starts at Screen.width or beyond only come into
	/// view as boxX goes negative.
	/// </summary>
	public int boxX;
	/// <summary>
	/// Target state of the tray, flipped by the tab button; Update animates boxY toward it.
	/// </summary>
	public bool boxShow=false;
	/// <summary>
	/// Label of the tab button, kept in step with boxShow.
	/// </summary>
	public string tab;
	
	/// <summary>
	/// Icons for the tray buttons on the first page; the icon textures below label buttons on the
	/// second page and beyond.
	/// </summary>
	public Texture2D ramp;
	public Texture2D Lramp;
	public Texture2D wallcube;
	public Texture2D block;
	public Texture2D magnet;
	
	//icons
	public Texture2D rockcap01;
	public Texture2D rockcap01t;
	public Texture2D rockcap01m;
	public Texture2D rockcap01mt;
	public Texture2D rockcap02;
	public Texture2D rockcap02t;
	public Texture2D rockcap02m;
	public Texture2D rockcap02mt;
	public Texture2D rockcap03;
	public Texture2D rockcap03t;
	public Texture2D rockcap03m;
	public Texture2D rockcap03mt;
	
	public Texture2D squareblocky;
	public Texture2D squareblockym;
	public Texture2D squarecraggy;
	public Texture2D squarecraggym;
	public Texture2D squaresmooth;
	public Texture2D squaresmoothm;
	
	public Texture2D triblocky;
	public Texture2D triblockym;
	public Texture2D tricraggy;
	public Texture2D tricraggym;
	public Texture2D trismooth;
	public Texture2D trismoothm;
	
	public Texture2D ruby;
	public Texture2D emerald;
	public Texture2D sapphire;
	public Texture2D diamond;
	public Texture2D amethyst;
	
	public Texture2D archblocky;
	public Texture2D archblockym;
	public Texture2D archcraggy;
	public Texture2D archcraggym;
	public Texture2D archsmooth;
	public Texture2D archsmoothm;
	
	public Texture2D cap1short;
	public Texture2D cap1mshort;
	
	public Texture2D cap3short;
	public Texture2D cap3mshort;
	
	public Texture2D bridge;
	
	/// <summary>
	/// Prefab chosen by the last tray button pressed; each spawn branch sets it just before using
	/// it.
	/// </summary>
	public Transform current;
	
	/// <summary>
	/// Prefabs spawned by the tray buttons. Item numbers do not follow the button order, so check
	/// each branch in OnGUI to see which button spawns which prefab.
	/// </summary>
	public Transform item0;
	public Transform item1;
	public Transform item2;
	public Transform item3;
	public Transform item4;
	public Transform item5;
	public Transform item6;
	public Transform item7;
	public Transform item8;
	public Transform item9;
	public Transform item10;
	public Transform item11;
	public Transform item12;
	public Transform item13;
	public Transform item14;
	public Transform item15;
	public Transform item16;
	public Transform item17;
	public Transform item18;
	public Transform item19;
	public Transform item20;
	public Transform item21;
	public Transform item22;
	public Transform item23;
	public Transform item24;
	public Transform item25;
	public Transform item26;
	public Transform item27;
	public Transform item28;
	public Transform item29;
	public Transform item30;
	public Transform item31;
	public Transform item32;
	public Transform item33;
	public Transform item34;
	public Transform item35;
	public Transform item36;
	public Transform item37;
	public Transform item38;
	public Transform item39;
	public Transform item40;
	public Transform item41;
	public Transform item42;
	public Transform item43;
	public Transform item44;
	public Transform item45;
	public Transform item46;
	public Transform item47;
	public Transform item48;
	public Transform item49;
	public Transform item50;
	public Transform item51;
	public Transform item52;
	public Transform item53;
	
	public Transform item54;
	public Transform item55;
	public Transform item56;
	
	public Transform test;
	
	
	//prototyping stuff for new spawn system:
	public Vector3 worldMouse;
	/// <summary>
	/// While true, Update slides boxX back toward 0, the first page. The left arrow sets it, and it
	/// clears when the tray arrives.
	/// </summary>
	public bool left;
	/// <summary>
	/// While true, Update slides boxX toward minus the screen width, the second page. The right
	/// arrow sets it, and it clears when the tray arrives.
	/// </summary>
	public bool right;

	/// <summary>
	/// Limits spawning to one piece per mouse press. A tray button clears it, and Update sets it
	/// again only once the left mouse button is released. Without it, RepeatButton would spawn on
	/// every GUI pass while the button is held.
	/// </summary>
	public bool canSpawn = true;
	
	public RaycastHit hit;
	
	
	/// <summary>
	/// A null slot means free. Slots are filled first-empty and can hold gaps after a removal.
	/// </summary>
	public GameObject[] bombs; //NEED TO UPDATE THIS IF YOU CHANGE CHAIN LEVEL! chainlevel levels = 12 bombs max
	
	/// <summary>
	/// Loop counter shared by RegisterBomb, DeregisterBomb and UpdateRedFuse. Each resets it before
	/// use, and UpdateRedFuse overwrites it at the end of the other two.
	/// </summary>
	public int i;
	/// <summary>
	/// Exit flag for the search loops in RegisterBomb and DeregisterBomb. It is set true both on a
	/// match and when the scan runs past slot 11.
	/// </summary>
	public bool registered;
	/// <summary>
	/// The registered bomb currently showing the red fuse, or null when none does. UpdateRedFuse
	/// reverts it and then picks a new one.
	/// </summary>
	public GameObject redBomb;
	/// <summary>
	/// Objects tagged Ore. Start fills it first, and every CheckVictory call fetches it again.
	/// </summary>
	GameObject[] ores;
	
	/// <summary>
	/// Supplies the score shown in both the in-game header and the win box.
	/// </summary>
	public Scoreboard scoreBoard;
	/// <summary>
	/// When true and there is no victory, OnGUI draws nothing at all.
	/// </summary>
	public bool menu;

	// Use this for initialization
	public void Start () {
		
		//level detail stuff
		scoreBoard = (Scoreboard)GameObject.FindGameObjectWithTag("Manager").GetComponent(typeof(Scoreboard));
		// Each tag must exist in the scene when Start runs, since the component is read straight
		// off the found object.
		level_properties = (Level_Properties)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Level_Properties));
		
		// Both volume preferences keep what the player stored and are set to 1 only when none
		// was stored yet, so the read below never sees a missing value.
		PlayerPrefs.SetFloat("Music_Volume", PlayerPrefs.GetFloat("Music_Volume", 1f));
		PlayerPrefs.SetFloat("SFX_Volume", PlayerPrefs.GetFloat("SFX_Volume", 1f));
		
		
		
		//set volume to the sfx value
		audio.volume = PlayerPrefs.GetFloat("SFX_Volume");
		
		//normal stuff
		boxY = Screen.height*4/5;
		// The tray starts hidden: tab reads ^^ and boxShow is false. boxY, however, begins at the
		// shown height, so in the first frames Update slides the tray down off screen.
		tab = "^^";
		// Time.timeScale is global and is not reset by a scene load. Setting it to 1 here means a
		// scene reached from the win screen, where PauseFade left it at 0, does not start frozen.
		Time.timeScale = 1;
		running = true;
		boxShow = false;
		
		//create an array of registered bombs
		bombs = new GameObject[12];
		
		//null the red bomb
		redBomb = null;
		
		//setup win cond
		ores = GameObject.FindGameObjectsWithTag("Ore");
	}
	
	// Update is called once per frame
	public void Update () {
		
		//get the position of the mouse each frame
		worldMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		//escape pauses, but not behind the win menu, where the fade has stopped time
		if(Input.GetKeyDown(KeyCode.Escape)&&!victory)
			PauseQuick();
		
		
		// Update still runs every frame when the time scale is 0, so while paused or on the win
		// screen this restarts the object's clip each time it ends.
		if(running==false)
		{
			//beep?
			if(audio.isPlaying==false)
				audio.Play();
		}
		
		//Spawning:
		//can only spawn once per click
		if(!Input.GetMouseButton(0))
			canSpawn = true;
		
		
		
		
		
		//switch between slide animation
		if(boxShow==true)
		{
			// The tray slides at 1000 pixels per second of scaled time. At 60 frames per second
			// that is 16 pixels a frame after the int cast, so on a 1000-pixel-high screen the
			// 200-pixel trip from 1000 to 800 takes about 13 frames. Time.deltaTime is 0 while the
			// scale is 0, so the tray does not move then.
			if(boxY>Screen.height*4/5)//4/5 becomes bottom box level
				{
					boxY = boxY - (int)((1000*Time.deltaTime));
				}
				else
				{
					// Once a step lands at or past the rest height, the tray snaps to it exactly,
					// so it settles on the same pixel every time.
					boxY = Screen.height*4/5;
				}
		}
			
			
		
		else
		{
			// The same 1000 pixels per second, downward, until the tray's top edge reaches the
			// bottom of the screen.
			if(boxY<Screen.height)
				{
					boxY = boxY + (int)((1000*Time.deltaTime));
				}
				else
				{
					// Snapping to exactly the screen height hides the tray fully, leaving only the
					// tab above the bottom edge.
					boxY = Screen.height;
				}
		}
		
		if(left==true)
		{
			// The page slide runs at 3500 pixels per second. The cast truncates the sum toward
			// zero: with boxX at -1000 and a 0.0167-second frame, -1000 + 58.45 is -941.55, stored
			// as -941. A full page turn on a 1000-pixel-wide screen takes under a third of a
			// second.
			boxX = (int)(boxX+(3500*Time.deltaTime));
			// Clamps at the first page and clears left, so the slide cannot overshoot past offset
			// 0.
			if(boxX>=0)
			{
				boxX=0;
				left=false;
			}
		}
		
		if(right==true)
		{
			boxX = (int)(boxX-(3500*Time.deltaTime));
			// Stops at exactly minus the screen width, the second page, which is the furthest
			// offset the tray uses.
			if(boxX <=-1*Screen.width)
			{
				boxX = -1*Screen.width;
				right = false;
			}
		}
	}

	/// <summary>
	/// Puts the bomb into the first free slot, scanning from slot 0. If all 12 slots are taken, it
	/// prints an error and destroys the bomb instead. The red fuse is recomputed either way, so a
	/// new bomb with a smaller priority takes the red fuse at once. The scan does not check for the
	/// bomb already being present, so registering the same bomb twice fills two slots.
	/// </summary>
	public void RegisterBomb(GameObject bomb)
	{
		registered = false;
		i = 0;
		//find an empty space in the registry
		while(registered==false)
		{
			// The lowest null slot wins, so after a removal new bombs refill the lowest gap. For
			// example, with slots 0 and 1 full and 2 empty, i runs 0, 1, 2 and the bomb lands in
			// slot 2.
			if(bombs[i]==null)
			{
				bombs[i] = bomb;
				registered = true;//end
			}
			else
			{
				i = i+1;
				// Reached only when slots 0 to 11 are all occupied. Setting registered ends the
				// loop, and the bomb never enters the array.
				if(i==12) // (i==arraysize cap) oversize cap
				{
					print("ERROR(register): CANNOT REGISTER BOMB, DELETING");
					Destroy(bomb);
					registered = true;
				}
			}
		}
		
		//recalculate red fuse
		UpdateRedFuse();
	}
	/// <summary>
	/// Clears the first slot that holds this exact GameObject and destroys the bomb. If the bomb is
	/// in no slot, it prints an error and leaves the bomb in place. UpdateRedFuse runs in both
	/// cases; because the slot is already null by then, the removed bomb cannot be picked again.
	/// </summary>
	public void DeregisterBomb(GameObject bomb)
	{
		
		registered = false;
		i = 0;
		//find the bomb and delete it from the registry
		while(registered==false)
		{
			// This compares object references, so only the very GameObject that was registered
			// matches.
			if(bomb==bombs[i])
			{
				bombs[i] = null;
				Destroy(bomb);
				registered = true;//end
				i = i+1;
			}
			else
			{
				i = i+1;
				// All 12 slots were checked without a match; the loop ends and nothing is
				// destroyed.
				if(i==12) // (i==arraysize cap) oversize cap
				{
					print("ERROR(deregister): BOMB WAS NOT REGISTERED, EXITING FUNCTION");
					registered = true;
				}
			}
		}
		
		//recalculate red fuse
		UpdateRedFuse();
	}
	/// <summary>
	/// Reverts the previous red bomb to a white fuse, picks the registered bomb with the smallest
	/// Bomb_Default priority value, and lights its red fuse. The first loop takes the lowest filled
	/// slot as a starting pick. The second loop compares that pick against slots 1 to 11 and
	/// replaces it only on a strictly smaller value, so on a tie the lower slot wins. Example:
	/// slots 2 and 5 hold priorities 3 and 1; the first loop picks slot 2, and the second replaces
	/// it with slot 5.
	/// </summary>
	public void UpdateRedFuse()
	{
		i=0;
		// The bomb marked before goes back to white while its red fuse shows, so only the bomb
		// picked below stays red.
		if(redBomb!=null&&redBomb.transform.FindChild("redfuse").gameObject.activeSelf)
		{
			redBomb.transform.FindChild("whitefuse_glow").gameObject.SetActive(true);
			redBomb.transform.FindChild("whitefuse").gameObject.SetActive(true);
			
			redBomb.transform.FindChild("redfuse_glow").gameObject.SetActive(false);
			redBomb.transform.FindChild("redfuse").gameObject.SetActive(false);
		}
		redBomb = null;
		
		// Stops at the first filled slot. If none is found, it stops after slot 11 with redBomb
		// still null and an error printed, and no fuse is lit afterwards.
		while(redBomb==null&&i<12)
		{
			if(bombs[i]!=null)
			{
				redBomb = bombs[i];
			}
			else
			{
				i = i+1;
				if(i==12)
				{
					print("ERROR(updatefuse): NO VALID BOMBS ON FIELD");
				}
			}
		}
		
		
		
		// The scan restarts at 1 rather than at the first pick. Slots before the pick are all
		// null, and comparing the pick with itself changes nothing.
		i=1;
		while(i<12)
		{
			//pick the registered bomb with the lowest priority
			if(bombs[i]!=null)
			{
				
				// Every registered bomb must carry a Bomb_Default component, because its priority
				// is read here.
				if(redBomb.GetComponent<Bomb_Default>().priority >
				bombs[i].GetComponent<Bomb_Default>().priority)
				{
					redBomb = bombs[i];
				}
				
				
				
				
				
			}
			i = i+1;
		}
		
		
		// Only the chosen bomb's fuse children are switched to red; the one red before was turned
		// back to white above. The children must be named exactly "whitefuse_glow",
		// "whitefuse", "redfuse_glow" and "redfuse".
		if(redBomb!=null)
		{
			redBomb.transform.FindChild("whitefuse_glow").gameObject.SetActive(false);
			redBomb.transform.FindChild("whitefuse").gameObject.SetActive(false);
			
			redBomb.transform.FindChild("redfuse_glow").gameObject.SetActive(true);
			redBomb.transform.FindChild("redfuse").gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Fetches all objects tagged Ore again and declares a win when exactly one is found; zero, or
	/// two or more, leave the game running. On a win it sets victory, which switches OnGUI to the
	/// win box, and starts PauseFade to slow the game to a stop. Each winning call starts a further
	/// PauseFade.
	/// </summary>
	public void CheckVictory()
	{
		ores = GameObject.FindGameObjectsWithTag("Ore");
		if(ores.Length==1)
		{
			//victory!
			
			print("Victory!");
			victory = true;
			// The fade runs as a coroutine over later frames, so this call returns at once and the
			// win box appears while time is still slowing.
			StartCoroutine(PauseFade());
		}
	}
	
	/// <summary>
	/// Toggles between full speed and stopped by testing the scale against exactly 1. Any other
	/// value, such as a scale partway through PauseFade, counts as paused, so the call resumes to
	/// 1. running follows the scale, which makes OnGUI swap the tray for the pause box and back.
	/// </summary>
	public void PauseQuick()
	{
		
		if(Time.timeScale==1)
		{
			Time.timeScale = 0;
			running = false;
		}
		else
		{
			// Resuming always sets exactly 1 rather than restoring whatever scale was in effect
			// before the pause.
			Time.timeScale = 1;
			running = true;
			// The volume is re-read on resume, so a preference changed meanwhile takes effect.
			audio.volume = PlayerPrefs.GetFloat("SFX_Volume");
		}
	}
	
	
	/// <summary>
	/// A coroutine that takes one step per frame. Each step SmoothDamps the current Time.timeScale
	/// toward 0, with a 0.009-second smoothing time, and writes the result back as the new scale.
	/// </summary>
	public IEnumerator PauseFade()
	{
		float current_speed = 1;
		
		// The loop ends once the scale drops to 0.02 or below, and the line after the loop sets it to
		// exactly 0. SmoothDamp only approaches 0 and never reaches it, so without that line the
		// game would keep creeping along at a tiny speed.
		while (current_speed > 0.02f)
		{
			// Declared inside the loop, so SmoothDamp never sees the velocity it produced on the
			// previous frame; each step is computed from rest.
			float velocity = 0;
			current_speed = Mathf.SmoothDamp (Time.timeScale , 0 , ref velocity, 0.009f);
			// Writing the result back makes the next step start from the new, lower scale.
			Time.timeScale = current_speed;
			yield return null;
		}
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// On each GUI pass, draws the win box when victory is set, nothing when menu is set, the play
	/// tray and header while running, or the pause box otherwise. Every rectangle is an integer
	/// fraction of the screen size, multiplied before dividing. On a 1024-pixel-wide screen,
	/// Screen.width*35/100 is 35840/100, which is 358.
	/// </summary>
	public void OnGUI()
	{
		if(victory)
		{
			// running is forced false on every pass while the win box shows, which also keeps
			// Update restarting this object's clip.
			running = false;
		// The win box covers the middle 40 percent of the width and half the height. Its four
		// buttons form a two-by-two grid inside it, each 15 percent wide.
		GUI.Box(new Rect(Screen.width*3/10,Screen.height*1/4,Screen.width*4/10,Screen.height*1/2),"You Won!\n"+"Score: "+scoreBoard.score);
		if(GUI.Button(new Rect(Screen.width*35/100,Screen.height*34/100,Screen.width*15/100,Screen.height*16/100),"Restart"))
				Application.LoadLevel(Application.loadedLevel);
		if(GUI.Button(new Rect(Screen.width*50/100,Screen.height*34/100,Screen.width*15/100,Screen.height*16/100),"Next Level"))
		{
				// next_level comes from the Level_Properties found on the main camera in Start. If
				// the loaded scene runs this component's Start, the time scale goes back to 1
				// there.
				Application.LoadLevel(level_properties.next_level);
				running = true;
		}
		if(GUI.Button(new Rect(Screen.width*35/100,Screen.height*51/100,Screen.width*15/100,Screen.height*16/100),"Level Select"))
				Application.LoadLevel("level_select");
		if(GUI.Button(new Rect(Screen.width*50/100,Screen.height*51/100,Screen.width*15/100,Screen.height*16/100),"Quit to Menu"))
				Application.LoadLevel("main_menu");
		}
		else
		{
			// With menu set and no victory, OnGUI returns before drawing anything, including the
			// pause box.
			if(menu)
				return;
		if(running)
		{
		
		// These labelled panels are plain GUI.Box calls with text only; none of them reacts to
		// clicks.
		GUI.Box(new Rect(Screen.width*15/100,Screen.height*9/10,Screen.width*85/100,Screen.height*1/10),"bottom plate");
		GUI.Box(new Rect(0,Screen.height*85/100,Screen.width*15/100,Screen.height*15/100),"bomb preview");
		GUI.Box (new Rect (Screen.width*15/100,Screen.height*85/100,Screen.width*15/100,Screen.height*05/100), "bomb chain");
		GUI.Box (new Rect (Screen.width*16/100,Screen.height*91/100,Screen.width*10/100,Screen.height*08/100), "toggle magnets");
		GUI.Box (new Rect (Screen.width*26/100,Screen.height*91/100,Screen.width*10/100,Screen.height*08/100), "toggle lights");
		GUI.Box (new Rect (Screen.width*36/100,Screen.height*91/100,Screen.width*10/100,Screen.height*08/100), "clear all");
		GUI.Box (new Rect (Screen.width*50/100,Screen.height*91/100,Screen.width*08/100,Screen.height*08/100), "ramp stock");
		GUI.Box (new Rect (Screen.width*60/100,Screen.height*91/100,Screen.width*08/100,Screen.height*08/100), "L-ramp stock");
		GUI.Box (new Rect (Screen.width*70/100,Screen.height*91/100,Screen.width*08/100,Screen.height*08/100), "magnet stock");
		GUI.Box (new Rect (Screen.width*80/100,Screen.height*91/100,Screen.width*08/100,Screen.height*08/100), "bridge stock");
		GUI.Box (new Rect (Screen.width*90/100,Screen.height*91/100,Screen.width*08/100,Screen.height*08/100), "blockade stock");
		
		//level number
		GUI.Box(new Rect(Screen.width*15/100,0,Screen.width*15/100,Screen.height*05/100),""+Application.loadedLevelName);
		//score
		GUI.Box(new Rect(Screen.width*70/100,0,Screen.width*25/100,Screen.height*05/100),"SCORE: "+scoreBoard.score);
		
		
		//sliding box
		GUI.Box(new Rect(0,boxY,Screen.width,Screen.height*2/10)," ");
		//tab
		if(GUI.Button(new Rect(Screen.width*50/100 - Screen.width*02/100,boxY-Screen.height*05/100,Screen.width*04/100,Screen.height*05/100),tab))
		{
			// The tab is centred on the tray's top edge and moves with boxY. A click only flips
			// the target state; Update does the sliding over the following frames.
			if(boxShow==true)
			{
				boxShow=false;
				tab = "^^";
			}
			else
			{
				boxShow=true;
				tab = "vv";
			}
		
		}
		//arrows to slide
		if(GUI.Button(new Rect(0,boxY+Screen.height*02/100,Screen.width*01/100,Screen.height*16/100),"< \n<"))
		{
			// A slide back only starts when the tray is not already on the first page; the move
			// itself happens in Update.
			if(boxX<0)
				left=true;
		}
		if(GUI.Button(new Rect(Screen.width-Screen.width*01/100,boxY+Screen.height*02/100,Screen.width*01/100,Screen.height*16/100),"> \n>"))
		{
			// A slide forward only starts when the tray is not already on the second page.
			if(boxX>-1*Screen.width)
				right=true;
		}
		
		
		// Each tray button follows the same pattern. RepeatButton is true on every GUI pass while
		// held, and canSpawn lets only the first pass through. The prefab is instantiated under
		// the mouse at z 800, turned 180 degrees about z. A ray from the mouse, up to 100 units
		// long, then fills rotation_selection's object hit before selected is set. This button
		// spans 2 to 18 percent of the width plus boxX.
		if(GUI.RepeatButton(new Rect(boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*20/100-Screen.width*04/100,Screen.height*16/100), ramp)&&canSpawn)
			{
				canSpawn = false;
				current = item1;
				// Of all the spawns, only the ramp is placed 0.35 units below the mouse.
				Instantiate(current,new Vector3(worldMouse.x,worldMouse.y-0.35f,800), Quaternion.Euler(0, 0, 180));
				Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
				gameObject.GetComponent<rotation_selection>().selected=true;
			}
		if(GUI.RepeatButton(new Rect(Screen.width*20/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*20/100-Screen.width*04/100,Screen.height*16/100), Lramp)&&canSpawn)
			{
				canSpawn = false;
				current = item2;
				// The L-ramp is handed to Grid.StartGrid instead of being instantiated here. The
				// mouse position is rounded to whole world units, so (2.6, -1.4) becomes (3, -1),
				// and the 180-degree z rotation is passed as Euler angles. No selection is set.
				GetComponent<Grid>().StartGrid(
				new Vector2(Mathf.Round(worldMouse.x),Mathf.Round(worldMouse.y)),current,
				new Vector3(0,0,180));
			}
		// The third first-page slot, 40 percent of the width in, with the same 16 percent width as
		// the ramp button.
		if(GUI.RepeatButton(new Rect(Screen.width*40/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*20/100-Screen.width*04/100,Screen.height*16/100), bridge)&&canSpawn)
			{
				canSpawn = false;
				current = item3;
				Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
				
				Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
				gameObject.GetComponent<rotation_selection>().selected=true;
				
			}
		
		// The fourth first-page slot, 60 percent in, spawns item0.
		if(GUI.RepeatButton(new Rect(Screen.width*60/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*20/100-Screen.width*04/100,Screen.height*16/100), block)&&canSpawn)
		{
			canSpawn = false;
			current = item0;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		// The last first-page slot, 80 percent in, spawns item4.
		if(GUI.RepeatButton(new Rect(Screen.width*80/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*20/100-Screen.width*04/100,Screen.height*16/100), magnet)&&canSpawn)
		{
			canSpawn = false;
			current = item4;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		// From here on, buttons sit past the first page. With boxX at minus the screen width, this
		// rockcap01 button lands at 2 percent of the width; with boxX at 0 it is off screen to the
		// right. These icon buttons are smaller: 4 percent wide and 6 percent tall.
		if(GUI.RepeatButton(new Rect(Screen.width*100/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), rockcap01)&&canSpawn)
		{
			canSpawn = false;
			current = item5;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		// The TILT buttons are narrow text buttons, 3 percent of the width and 2 percent of the
		// height, placed beside the icon buttons. Each spawns its own prefab, item6 here.
		if(GUI.RepeatButton(new Rect(Screen.width*104/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*04/100-Screen.width*01/100,Screen.height*02/100),"TILT")&&canSpawn)
		{
			canSpawn = false;
			current = item6;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		// The second row of this column: y is 8 percent below the tray top instead of 2.
		if(GUI.RepeatButton(new Rect(Screen.width*100/100+boxX+Screen.width*02/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), rockcap01m)&&canSpawn)
		{
			canSpawn = false;
			current = item7;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*104/100+boxX+Screen.width*02/100,boxY+Screen.height*08/100,Screen.width*04/100-Screen.width*01/100,Screen.height*02/100),"TILT")&&canSpawn)
		{
			canSpawn = false;
			current = item8;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		
		if(GUI.RepeatButton(new Rect(Screen.width*108/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), rockcap02)&&canSpawn)
		{
			canSpawn = false;
			current = item9;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		// This icon spawns item11, and the TILT button after it spawns item10, so the item numbers
		// here do not follow the button order.
		if(GUI.RepeatButton(new Rect(Screen.width*108/100+boxX+Screen.width*02/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), rockcap02m)&&canSpawn)
		{
			canSpawn = false;
			current = item11;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*112/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*04/100-Screen.width*01/100,Screen.height*02/100),"TILT")&&canSpawn)
		{
			canSpawn = false;
			current = item10;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		// This TILT button is twice as tall as the others, at 4 percent of the height.
		if(GUI.RepeatButton(new Rect(Screen.width*112/100+boxX+Screen.width*02/100,boxY+Screen.height*08/100,Screen.width*04/100-Screen.width*01/100,Screen.height*04/100),"TILT")&&canSpawn)
		{
			canSpawn = false;
			current = item12;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		
		if(GUI.RepeatButton(new Rect(Screen.width*116/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), rockcap03)&&canSpawn)
		{
			canSpawn = false;
			current = item13;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		// rockcap03's TILT buttons sit to its right, 6 percent past the column start, rather than
		// in a column of their own.
		if(GUI.RepeatButton(new Rect(Screen.width*116/100+boxX+Screen.width*06/100,boxY+Screen.height*02/100,Screen.width*04/100-Screen.width*01/100,Screen.height*04/100),"TILT")&&canSpawn)
		{
			canSpawn = false;
			current = item14;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		if(GUI.RepeatButton(new Rect(Screen.width*116/100+boxX+Screen.width*02/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), rockcap03m)&&canSpawn)
		{
			canSpawn = false;
			current = item15;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*116/100+boxX+Screen.width*06/100,boxY+Screen.height*08/100,Screen.width*04/100-Screen.width*01/100,Screen.height*04/100),"TILT")&&canSpawn)
		{
			canSpawn = false;
			current = item16;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		
		// The square, triangle, gem and cap icons form a block starting 160 percent of the width
		// in. With boxX at minus the screen width, this button starts at 62 percent of the width,
		// and the block's rightmost column, at +34 percent, starts at 94 percent.
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), squareblocky)&&canSpawn)
		{
			canSpawn = false;
			current = item17;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*06/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), squareblockym)&&canSpawn)
		{
			canSpawn = false;
			current = item18;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*10/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), squarecraggy)&&canSpawn)
		{
			canSpawn = false;
			current = item19;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*14/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), squarecraggym)&&canSpawn)
		{
			canSpawn = false;
			current = item20;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*18/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), squaresmooth)&&canSpawn)
		{
			canSpawn = false;
			current = item21;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*22/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), squaresmoothm)&&canSpawn)
		{
			canSpawn = false;
			current = item22;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*26/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), triblocky)&&canSpawn)
		{
			canSpawn = false;
			current = item23;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		// triblocky labels two buttons: this one spawns item24 and the one before it spawns
		// item23.
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*30/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), triblocky)&&canSpawn)
		{
			canSpawn = false;
			current = item24;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*34/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), triblockym)&&canSpawn)
		{
			canSpawn = false;
			current = item26;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		// Row two of the block starts here, 8 percent below the tray top; row three, with the
		// gems, is 14 percent below.
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*02/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), triblockym)&&canSpawn)
		{
			canSpawn = false;
			current = item25;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*06/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), trismooth)&&canSpawn)
		{
			canSpawn = false;
			current = item30;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		// trismooth also labels two buttons, spawning item30 and item31 in turn.
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*10/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), trismooth)&&canSpawn)
		{
			canSpawn = false;
			current = item31;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*14/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), trismoothm)&&canSpawn)
		{
			canSpawn = false;
			current = item33;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*18/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), trismoothm)&&canSpawn)
		{
			canSpawn = false;
			current = item32;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		
		// Gem row: ruby spawns item35 and emerald item34, again out of item order.
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*02/100,boxY+Screen.height*14/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), ruby)&&canSpawn)
		{
			canSpawn = false;
			current = item35;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*06/100,boxY+Screen.height*14/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), emerald)&&canSpawn)
		{
			canSpawn = false;
			current = item34;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*10/100,boxY+Screen.height*14/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), sapphire)&&canSpawn)
		{
			canSpawn = false;
			current = item36;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*14/100,boxY+Screen.height*14/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), diamond)&&canSpawn)
		{
			canSpawn = false;
			current = item37;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*18/100,boxY+Screen.height*14/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), amethyst)&&canSpawn)
		{
			canSpawn = false;
			current = item38;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*22/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), tricraggy)&&canSpawn)
		{
			canSpawn = false;
			current = item27;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		// tricraggy labels two buttons, spawning item27 and item39.
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*26/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), tricraggy)&&canSpawn)
		{
			canSpawn = false;
			current = item39;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*30/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), tricraggym)&&canSpawn)
		{
			canSpawn = false;
			current = item29;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*34/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), tricraggym)&&canSpawn)
		{
			canSpawn = false;
			current = item28;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*34/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), tricraggym)&&canSpawn)
		{
			canSpawn = false;
			current = item28;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		// The arch columns sit at 124, 128 and 132 percent, between the rockcap columns and the
		// square block. With boxX at minus the screen width, they start at 26, 30 and 34 percent
		// of the width.
		if(GUI.RepeatButton(new Rect(Screen.width*124/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), archblocky)&&canSpawn)
		{
			canSpawn = false;
			current = item40;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*124/100+boxX+Screen.width*02/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), archblockym)&&canSpawn)
		{
			canSpawn = false;
			current = item41;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*128/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), archcraggy)&&canSpawn)
		{
			canSpawn = false;
			current = item42;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*128/100+boxX+Screen.width*02/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), archcraggym)&&canSpawn)
		{
			canSpawn = false;
			current = item43;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*132/100+boxX+Screen.width*02/100,boxY+Screen.height*02/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), archsmooth)&&canSpawn)
		{
			canSpawn = false;
			current = item44;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*132/100+boxX+Screen.width*02/100,boxY+Screen.height*08/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), archsmoothm)&&canSpawn)
		{
			canSpawn = false;
			current = item45;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		
		
		// The cap icons complete row three of the block, to the right of the gems, at +22 to +34
		// percent.
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*22/100,boxY+Screen.height*14/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), cap1short)&&canSpawn)
		{
			canSpawn = false;
			current = item46;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*26/100,boxY+Screen.height*14/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), cap1mshort)&&canSpawn)
		{
			canSpawn = false;
			current = item47;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*30/100,boxY+Screen.height*14/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), cap3short)&&canSpawn)
		{
			canSpawn = false;
			current = item48;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		if(GUI.RepeatButton(new Rect(Screen.width*160/100+boxX+Screen.width*34/100,boxY+Screen.height*14/100,Screen.width*08/100-Screen.width*04/100,Screen.height*06/100), cap3mshort)&&canSpawn)
		{
			canSpawn = false;
			current = item49;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		
		
		
		
		
		
		
		// These TILT buttons fill the gaps between the rows, 4 and 10 percent below the tray top,
		// in the rockcap01 and rockcap02 columns.
		if(GUI.RepeatButton(new Rect(Screen.width*104/100+boxX+Screen.width*02/100,boxY+Screen.height*04/100,Screen.width*04/100-Screen.width*01/100,Screen.height*02/100),"TILT")&&canSpawn)
		{
			canSpawn = false;
			current = item50;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		//tilt
		if(GUI.RepeatButton(new Rect(Screen.width*104/100+boxX+Screen.width*02/100,boxY+Screen.height*10/100,Screen.width*04/100-Screen.width*01/100,Screen.height*02/100),"TILT")&&canSpawn)
		{
			canSpawn = false;
			current = item51;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		if(GUI.RepeatButton(new Rect(Screen.width*112/100+boxX+Screen.width*02/100,boxY+Screen.height*04/100,Screen.width*04/100-Screen.width*01/100,Screen.height*02/100),"TILT")&&canSpawn)
		{
			canSpawn = false;
			current = item52;
			Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800), Quaternion.Euler(0, 0, 180));
			Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out gameObject.GetComponent<rotation_selection>().@object,100);
			gameObject.GetComponent<rotation_selection>().selected=true;
		}
		
		}//running break
		else
		{
			// The pause box covers the middle 40 percent of the width and 60 percent of the
			// height, with three stacked buttons inside, each 30 percent wide.
			GUI.Box(new Rect(Screen.width*3/10,Screen.height*2/10,Screen.width*4/10,Screen.height*6/10),"Paused");
			// Resume unpauses the same way as Escape, so time runs again.
			if(GUI.Button(new Rect(Screen.width*35/100,Screen.height*23/100,Screen.width*30/100,Screen.height*16/100),"Resume"))
				PauseQuick();
			// Restart here is a RepeatButton, so it fires on the first pass the button is held
			// down, whereas the other buttons fire only on release.
			if(GUI.RepeatButton(new Rect(Screen.width*35/100,Screen.height*23/100+Screen.height*19/100,Screen.width*30/100,Screen.height*16/100),"Restart"))
				Application.LoadLevel(Application.loadedLevel);
			// Loads the main_menu scene by name; time stays at scale 0 until something in that
			// scene sets it.
			if(GUI.Button(new Rect(Screen.width*35/100,Screen.height*23/100+Screen.height*38/100,Screen.width*30/100,Screen.height*16/100),"Quit to Menu"))
				Application.LoadLevel("main_menu");
		}
	}
	}
}
