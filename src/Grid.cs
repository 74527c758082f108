/*
 * Tracks which half-unit cells of a level's area are free for placing pieces, using two parallel
 * row-major arrays: validGrid holds whether a cell is free and grid holds the piece occupying it.
 * Start turns the Level_Properties bounds into doubled integer bounds. Scan sizes both arrays and
 * marks as blocked each cell whose centre overlaps a collider. The Add, Remove and Get methods
 * then read and write 2-by-2 blocks of cells, choosing the cells by the piece's instance name.
 * While editing is on, clicks and drags flip single cells, OnGUI paints the cell states, and the S
 * key rescans.
 */
using UnityEngine;

[System.Serializable]
public class Grid : MonoBehaviour {
	private int a = 0;
	/// <summary>
	/// Cell (x, y), with x and y the doubled world coordinates, lives at index x - minX + (maxX -
	/// minX) * (y - minY). For example, with minX = -6, minY = -4 and maxX = 8, doubled coordinates
	/// (2, 1) give 8 + 14 * 5 = 78. Start does not size this array or validGrid; Scan does.
	/// </summary>
	public GameObject[] grid;
	public bool[] validGrid;
	
	/// <summary>
	/// Pixel width of one half-unit cell, measured along x at depth 800.
	/// </summary>
	private float screenRef;
	private Vector3 screenPoint;
	
	/// <summary>
	/// These bounds are in half units, twice the world coordinates; the max values are exclusive.
	/// </summary>
	private int minX;
	private int minY;
	private int maxX;
	private int maxY;
	
	private int curX;
	private int curY;
	
	private bool editing = false;
	
	private int k;
	private RaycastHit @object;
	private Vector2 currentSquare;
	private Vector2 newSquare;
	
	/// <summary>
	/// Needs a Level_Properties on this same object. Bounds are widened outward to whole world
	/// units before doubling: maxX 3.2 becomes ceil 4, then 8, and minX -2.3 becomes floor -3, then
	/// -6, giving 14 columns.
	/// </summary>
	public virtual void Start () {
		maxX = (int)(2*Mathf.Ceil(((Level_Properties) gameObject.GetComponent(typeof(Level_Properties))).maxX));
		maxY = (int)(2*Mathf.Ceil(((Level_Properties) gameObject.GetComponent(typeof(Level_Properties))).maxY));
		minX = (int)(2*Mathf.Floor(((Level_Properties) gameObject.GetComponent(typeof(Level_Properties))).minX));
		minY = (int)(2*Mathf.Floor(((Level_Properties) gameObject.GetComponent(typeof(Level_Properties))).minY));
		screenPoint = ScreenPoint(new Vector2(minX, minY));
	}
	
	private GameObject pending;
	
	public virtual void Update () {
		if (editing) {
			if (Input.GetMouseButtonDown(0)) {
				// Snaps the cursor up to the next half unit: world x 1.3 gives 2 * 1.3 = 2.6,
				// ceiling 3, so 1.5, which doubles back to column 3.
				currentSquare = new Vector2(0.5f*Mathf.Ceil(2*Camera.main.ScreenToWorldPoint(Input.mousePosition).x), 0.5f*Mathf.Ceil(2*Camera.main.ScreenToWorldPoint(Input.mousePosition).y));
				// The first press toggles under the same bounds check as the drag, so a click
				// outside the level toggles nothing.
				if (minX<=currentSquare.x*2 && currentSquare.x*2<maxX && minY<=currentSquare.y*2 && currentSquare.y*2<maxY) {
					validGrid[(int)(currentSquare.x*2-minX+(maxX-minX)*(currentSquare.y*2-minY))] = !validGrid[(int)(currentSquare.x*2-minX+(maxX-minX)*(currentSquare.y*2-minY))];
				}
		    }
			if (Input.GetMouseButton(0)) {
				newSquare = new Vector2(0.5f*Mathf.Ceil(2*Camera.main.ScreenToWorldPoint(Input.mousePosition).x), 0.5f*Mathf.Ceil(2*Camera.main.ScreenToWorldPoint(Input.mousePosition).y));
				// A cell flips only when the cursor enters a new one, so holding the button over
				// one cell does not flip it every frame. The cell flipped by the press is also not
				// flipped back by this same-frame drag check.
				if (newSquare != currentSquare) {
					currentSquare = newSquare;
					// Like the index, this doubles the half-unit coordinates to compare them with
					// the doubled bounds; the upper bound is one past the last cell.
					if (minX<=newSquare.x*2 && newSquare.x*2<maxX && minY<=newSquare.y*2 && newSquare.y*2<maxY) {
						validGrid[(int)(newSquare.x*2-minX+(maxX-minX)*(newSquare.y*2-minY))] = !validGrid[(int)(newSquare.x*2-minX+(maxX-minX)*(newSquare.y*2-minY))];
					}
		    	}
			}
			// Scan rebuilds both arrays, so every hand-flipped cell and every recorded piece is
			// lost.
			if (Input.GetKeyDown(KeyCode.S)) {
				Scan();
			}
		}
	}
	
	/// <summary>
	/// Draws one unlabeled button per cell, red for blocked cells and black for free ones.
	/// </summary>
	public virtual void OnGUI () {
		if (editing) {
			screenPoint = ScreenPoint(new Vector2(minX, minY));
			screenRef = 0.5f*(Camera.main.WorldToScreenPoint(new Vector3(1, 0, 800)).x - Camera.main.WorldToScreenPoint(new Vector3(0, 0, 800)).x);
			for (int j = 0; j < maxY - minY; j++) {
				for (int i = 0; i < maxX - minX; i++) {
					if (!validGrid[i + (maxX - minX)*j]) {
						GUI.color = Color.red;
					} else {
						GUI.color = Color.black;
					}
					// GUI rects measure y from the top of the screen, so the projected y is
					// subtracted from Screen.height.
					GUI.Button(new Rect(screenPoint.x - screenRef + screenRef*i, Screen.height - screenPoint.y - screenRef + screenRef*j, screenRef, screenRef), string.Empty);
				}
			}
		}
	}
	 
	/// <summary>
	/// Takes doubled coordinates, halves them back to world units and projects them on the z = 800
	/// plane that Scan and StartGrid also use.
	/// </summary>
	public virtual Vector3 ScreenPoint (Vector2 XY) {
		Vector3 XYZ = Camera.main.WorldToScreenPoint(new Vector3(XY.x*0.5f, XY.y*0.5f, 800));
		return XYZ;
	}
	
	/// <summary>
	/// Takes a world position on the half-unit lattice and checks the 2-by-2 block whose lower-left
	/// cell is that position. With minX = -6, minY = -4 and 14 columns, XY (1, 0.5) doubles to (2,
	/// 1) and checks indices 78, 79, 92 and 93. Coordinates outside the bounds give indices outside
	/// the arrays.
	/// </summary>
	public virtual bool GetValid (Vector2 XY) {
		XY *= 2;
		return (validGrid[(int)(XY.x - minX + (maxX - minX)*(XY.y - minY))] && validGrid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y - minY))] && validGrid[(int)(XY.x - minX + (maxX - minX)*(XY.y + 1 - minY))] && validGrid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y + 1 - minY))]);
	}
	
	/// <summary>
	/// Picks the cells to test by the clone's name. A name not listed here yields false, so AddGrid
	/// destroys such an object.
	/// </summary>
	public virtual bool GetValid (Vector2 XY, GameObject @object) {
		XY *= 2;
		// A ramp needs only the upper row of its block.
		if (@object.name == "ramp_prefab(Clone)") {
			return (validGrid[(int)(XY.x - minX + (maxX - minX)*(XY.y + 1 - minY))] && validGrid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y + 1 - minY))]);
		} else if (@object.name == "magnet_prefab(Clone)") {
			// XY was doubled above, so it is halved back before the one-argument overload doubles
			// it again.
			return (GetValid(XY * 0.5f));
		} else if (@object.name == "lRamp_prefab(Clone)") {
			return (GetValid(XY * 0.5f));
		} else if (@object.name == "bridge(Clone)") {
			// Besides its upper row, a bridge needs the cells just left and right of that row to
			// hold no piece. GetGrid reads the upper-right cell of the block at its argument, so
			// these calls read doubled cells (x + 2, y + 1) and (x - 1, y + 1). Those side cells
			// may still be blocked.
			return (validGrid[(int)(XY.x - minX + (maxX - minX)*(XY.y + 1 - minY))] && validGrid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y + 1 - minY))] && GetGrid(0.5f*(new Vector2(XY.x + 1, XY.y))) == null && GetGrid(0.5f*(new Vector2(XY.x - 2, XY.y))) == null);
		} else if (@object.name == "blockade(Clone)") {
			return (GetValid(XY * 0.5f));
		}
		else {
			return false;
		}
	}
	
	/// <summary>
	/// Tests one cell at a doubled position, with no block around it.
	/// </summary>
	public virtual bool GetValidPoint (Vector2 XY) {
		XY *= 2;
		return (validGrid[(int)(XY.x - minX + (maxX - minX)*(XY.y - minY))]);
	}
	
	/// <summary>
	/// Rounds the object's position to the nearest half unit and tests the full block there. On
	/// success it records the object in, and blocks, only the block's lower-left cell; on failure
	/// it does nothing.
	/// </summary>
	public virtual void AddGrid (GameObject @object) {
		if (GetValid(new Vector2(0.5f*(Mathf.Round(2*@object.transform.position.x)), 0.5f*(Mathf.Round(2*@object.transform.position.y))))) {
			grid[(int)(Mathf.Round(2*@object.transform.position.x) - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = @object;
			validGrid[(int)(Mathf.Round(2*@object.transform.position.x) - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = false;
		}
	}
	
	/// <summary>
	/// Every piece blocks its upper row; magnets, blockades and L ramps also block the lower row,
	/// and bridges the side cells. On success it returns true. Otherwise it destroys the object and
	/// returns false, leaving the caller holding a destroyed object.
	/// </summary>
	public virtual bool AddGrid (Vector2 XY, GameObject @object) {
		if (GetValid(XY, @object) && @object != null) {
			XY *= 2;
			grid[(int)(XY.x - minX + (maxX - minX)*(XY.y + 1 - minY))] = @object;
			grid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y + 1 - minY))] = @object;
			validGrid[(int)(XY.x - minX + (maxX - minX)*(XY.y + 1 - minY))] = false;
			validGrid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y + 1 - minY))] = false;
			if (@object.name == "magnet_prefab(Clone)") {
				grid[(int)(XY.x - minX + (maxX - minX)*(XY.y - minY))] = @object;
				grid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y - minY))] = @object;
				validGrid[(int)(XY.x - minX + (maxX - minX)*(XY.y - minY))] = false;
				validGrid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y - minY))] = false;
			}
			if (@object.name == "blockade(Clone)") {
				grid[(int)(XY.x - minX + (maxX - minX)*(XY.y - minY))] = @object;
				grid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y - minY))] = @object;
				validGrid[(int)(XY.x - minX + (maxX - minX)*(XY.y - minY))] = false;
				validGrid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y - minY))] = false;
			}
			if (@object.name == "bridge(Clone)") {
				// A side cell records the bridge only if it was free, which lets RemoveGrid free
				// again just the side cells this bridge took. Both side cells are blocked either
				// way.
				if (validGrid[(int)(XY.x - 1 - minX + (maxX - minX)*(XY.y + 1 - minY))])
					grid[(int)(XY.x - 1 - minX + (maxX - minX)*(XY.y + 1 - minY))] = @object;
				if (validGrid[(int)(XY.x + 2 - minX + (maxX - minX)*(XY.y + 1 - minY))])
					grid[(int)(XY.x + 2 - minX + (maxX - minX)*(XY.y + 1 - minY))] = @object;
				validGrid[(int)(XY.x - 1 - minX + (maxX - minX)*(XY.y + 1 - minY))] = false;
				validGrid[(int)(XY.x + 2 - minX + (maxX - minX)*(XY.y + 1 - minY))] = false;
			}
			if (@object.name == "lRamp_prefab(Clone)") {
				grid[(int)(XY.x - minX + (maxX - minX)*(XY.y - minY))] = @object;
				grid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y - minY))] = @object;
				validGrid[(int)(XY.x - minX + (maxX - minX)*(XY.y - minY))] = false;
				validGrid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y - minY))] = false;
			}
			return true;
		} else {
			Destroy(@object);
			return false;
		}
	}
	
	/// <summary>
	/// Finds the block from the object's position rounded to half units, which matches the XY given
	/// to AddGrid while the object sits where StartGrid put it. It frees the same cells AddGrid
	/// blocked for each name.
	/// </summary>
	public virtual void RemoveGrid (GameObject @object) {
		validGrid[(int)(Mathf.Round(2*@object.transform.position.x) - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y)+1 - minY))] = true;
		validGrid[(int)(Mathf.Round(2*@object.transform.position.x) + 1 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y)+1 - minY))] = true;
		grid[(int)(Mathf.Round(2*@object.transform.position.x) - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y)+1 - minY))] = null;
		grid[(int)(Mathf.Round(2*@object.transform.position.x) + 1 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y)+1 - minY))] = null;
		if (@object.name == "magnet_prefab(Clone)") {
			grid[(int)(Mathf.Round(2*@object.transform.position.x) - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = null;
			grid[(int)(Mathf.Round(2*@object.transform.position.x) + 1 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = null;
			validGrid[(int)(Mathf.Round(2*@object.transform.position.x) - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = true;
			validGrid[(int)(Mathf.Round(2*@object.transform.position.x) + 1 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = true;
		}
		if (@object.name == "blockade(Clone)") {
			grid[(int)(Mathf.Round(2*@object.transform.position.x) - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = null;
			grid[(int)(Mathf.Round(2*@object.transform.position.x) + 1 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = null;
			validGrid[(int)(Mathf.Round(2*@object.transform.position.x) - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = true;
			validGrid[(int)(Mathf.Round(2*@object.transform.position.x) + 1 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = true;
		}
		if (@object.name == "bridge(Clone)") {
			// These checks must run before the side entries are cleared below. A side cell that
			// was already blocked when the bridge was placed holds no bridge reference, so it
			// stays blocked.
			if (grid[(int)(Mathf.Round(2*@object.transform.position.x) - 1 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) + 1 - minY))] == @object)
				validGrid[(int)(Mathf.Round(2*@object.transform.position.x) - 1 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) + 1 - minY))] = true;
			if (grid[(int)(Mathf.Round(2*@object.transform.position.x) + 2 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) + 1 - minY))] == @object)
				validGrid[(int)(Mathf.Round(2*@object.transform.position.x) + 2 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) + 1 - minY))] = true;
			grid[(int)(Mathf.Round(2*@object.transform.position.x) - 1 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) + 1 - minY))] = null;
			grid[(int)(Mathf.Round(2*@object.transform.position.x) + 2 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) + 1 - minY))] = null;
		}
		if (@object.name == "lRamp_prefab(Clone)") {
			grid[(int)(Mathf.Round(2*@object.transform.position.x) - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = null;
			grid[(int)(Mathf.Round(2*@object.transform.position.x) + 1 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = null;
			validGrid[(int)(Mathf.Round(2*@object.transform.position.x) - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = true;
			validGrid[(int)(Mathf.Round(2*@object.transform.position.x) + 1 - minX + (maxX - minX)*(Mathf.Round(2*@object.transform.position.y) - minY))] = true;
		}
	}
	
	/// <summary>
	/// Frees and empties the whole 2-by-2 block whatever it holds, including cells that Scan found
	/// blocked.
	/// </summary>
	public virtual void RemoveGrid (Vector2 XY) {
		XY *= 2;
		validGrid[(int)(XY.x - minX + (maxX - minX)*(XY.y - minY))] = true;
		validGrid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y - minY))] = true;
		validGrid[(int)(XY.x - minX + (maxX - minX)*(XY.y + 1 - minY))] = true;
		validGrid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y + 1 - minY))] = true;
		grid[(int)(XY.x - minX + (maxX - minX)*(XY.y - minY))] = null;
		grid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y - minY))] = null;
		grid[(int)(XY.x - minX + (maxX - minX)*(XY.y + 1 - minY))] = null;
		grid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y + 1 - minY))] = null;
	}
	
	private Transform clone;
	
	/// <summary>
	/// Spawns a copy at XY on the z = 800 plane and registers it. On false, AddGrid has already
	/// destroyed the copy. clone keeps the last copy made.
	/// </summary>
	public virtual bool StartGrid (Vector2 XY, Transform @object, Vector3 rot) {
		clone = (Transform) Instantiate(@object, new Vector3 (XY.x, XY.y, 800), Quaternion.Euler(rot));
		return (AddGrid(XY, clone.gameObject));
	}
	
	/// <summary>
	/// Returns the piece in the block's upper-right cell, which AddGrid fills for every piece
	/// shape, so a piece placed at XY is found from that same XY.
	/// </summary>
	public virtual GameObject GetGrid (Vector2 XY) {
		XY = 2*XY;
		return grid[(int)(XY.x + 1 - minX + (maxX - minX)*(XY.y + 1 - minY))];
	}
	
	/// <summary>
	/// Mode 0 turns editing off, 1 turns it on, 2 toggles it, and any other value leaves it
	/// unchanged.
	/// </summary>
	public virtual void Editing (int mode) {
		if (mode == 0) {
			editing = false;
		} else if (mode == 1) {
			editing = true;
		} else if (mode == 2) {
			editing = !editing;
		}
	}
	
	/// <summary>
	/// Reallocates both arrays, dropping every piece reference and hand edit, and recomputes the
	/// GUI layout values.
	/// </summary>
	public virtual void Scan () {
		grid = new GameObject[(maxY - minY)*(maxX - minX)];
		validGrid = new bool[(maxY - minY)*(maxX - minX)];
		screenPoint = ScreenPoint(new Vector2(minX, minY));
		screenRef = 0.5f*(Camera.main.WorldToScreenPoint(new Vector3(1, 0, 800)).x - Camera.main.WorldToScreenPoint(new Vector3(0, 0, 800)).x);
		for (var j = 0; j < maxY - minY; j++) {
			for (var i = 0; i < maxX - minX; i++) {
				// Probes the centre of each cell with a 0.1-radius sphere. With minX = -6, column
				// 0 is probed at x = 0.5 * -6 - 0.25 = -3.25, the centre of the cell from -3.5 to
				// -3. That is the range the cursor snap in Update maps to column 0.
				if (Physics.CheckSphere(new Vector3(0.5f*(i + minX) - 0.25f, 0.5f*(j + minY) - 0.25f, 800), 0.1f)) {
					validGrid[i + (maxX - minX)*j] = false;
				} else {
					validGrid[i + (maxX - minX)*j] = true;
				}
			}
		}
	}
}
