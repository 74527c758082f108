/*
 * Draws a collapsible panel of image buttons and "TILT" buttons along the bottom of the screen,
 * and each button places one of the assigned prefab Transforms into the scene at the mouse
 * position. Update records the mouse's world position every frame and re-arms a spawn flag once
 * the left mouse button is released. OnGUI reads both values: a pressed button spawns its prefab
 * at that x/y with z fixed at 800, then clears the flag so that holding the button down spawns
 * only once. After each spawn it casts a ray from the camera through the mouse and writes the
 * result into the rotation_selection component on this GameObject, then marks that component as
 * selected. The panel's state is just boxY, boxShow and tab; the tab button toggles them, and
 * every palette button is positioned relative to boxY and boxX.
 */
using UnityEngine;

/// <summary>
/// Unity fills the public Texture2D and Transform fields from the Inspector. The textures serve
/// only as button faces and the Transforms only as prefabs passed to Instantiate, so a button shows
/// whatever texture is assigned and spawns whichever Transform its block names.
/// </summary>
[System.Serializable]
public class Level_Builder : MonoBehaviour
{
    /// <summary>
    /// This initial value is replaced in Start with Screen.height. boxY is the top edge of the
    /// panel, and OnGUI places every button at boxY plus a fraction of the screen height. Moving
    /// boxY therefore slides the whole palette up or down at once.
    /// </summary>
    public int boxY = (int)(Screen.height*0.8f);
    /// <summary>
    /// Every palette button's x is Screen.width*k + boxX + offset. With boxX equal to -Screen.width
    /// the first two terms reduce to (k-1)*Screen.width. For example, on a 1000-pixel-wide screen
    /// with k = 1.24 and offset 0.02, x = 1240 - 1000 + 20 = 260. No shown code changes boxX after
    /// Start.
    /// </summary>
    public int boxX = -1*Screen.width;
    /// <summary>
    /// True while the panel is raised into view. OnGUI uses it only to decide which way the tab
    /// button toggles.
    /// </summary>
    public bool boxShow;
    /// <summary>
    /// Label of the tab button, kept in step with boxShow: "^^" while the panel is hidden and "vv"
    /// while it is shown.
    /// </summary>
    public string tab;
    /// <summary>
    /// Button face textures. Several buttons reuse the same texture for different prefabs, for
    /// example triblocky, trismooth and tricraggy, so a texture does not identify a single prefab.
    /// </summary>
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
    /// Holds the prefab chosen by the most recent button press; OnGUI assigns it just before each
    /// Instantiate. The clone that Instantiate returns is not stored here or anywhere else.
    /// </summary>
    public Transform current;
    /// <summary>
    /// Prefabs spawned by the palette buttons. The numbering does not follow button order. For
    /// example, the rockcap02m button spawns item11, the TILT button beside it spawns item10, and
    /// trismooth/trismoothm spawn item30, item31, item33 and item32 in that order. Check the exact
    /// OnGUI block before reassigning a prefab.
    /// </summary>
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
    /// <summary>
    /// Mouse position converted to world space in Update. OnGUI reads only its x and y, because
    /// every spawn replaces z with 800.
    /// </summary>
    public Vector3 worldMouse;
    public bool left;
    public bool right;
    /// <summary>
    /// One-shot latch for spawning. A spawn button acts only while this is true and sets it to
    /// false when it fires. Update sets it back to true once the left mouse button is no longer
    /// held. The result is that a held RepeatButton, which reports true on every GUI pass, yields
    /// one instance per press.
    /// </summary>
    public bool canSpawn = true;
    public RaycastHit hit;

    /// <summary>
    /// Puts the panel in its hidden state on startup: below the screen bottom, with the "^^" tab
    /// label and boxShow false. This matches the state that the tab button's hide branch produces.
    /// </summary>
    public void Start () {
        // Screen.height as the panel top puts every panel row below the visible area. On a
        // 600-pixel-high screen the first row starts at 600 + 12 = 612. Only the tab button, which
        // sits 5% of the height above boxY, stays visible, at y = 570.
        boxY = Screen.height;
        boxX = -1*Screen.width;
        tab = "^^";
        boxShow = false;
    }

    /// <summary>
    /// Runs before OnGUI in each frame, so the world position and the re-armed flag computed here
    /// are current when the buttons are evaluated.
    /// </summary>
    public void Update () {
        // Input.mousePosition is in screen pixels. This conversion goes through the main camera,
        // so a scene without a camera tagged MainCamera leaves Camera.main null, and this line
        // throws every frame.
        worldMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Releasing the left button is the only thing in the shown code that re-arms spawning.
        // While the button stays held after a spawn, no other palette button can spawn either,
        // even if the pointer is dragged onto it.
        if (!Input.GetMouseButton(0)) 
            canSpawn = true;
    }

    /// <summary>
    /// Unity may call OnGUI several times per frame for different GUI events, and every button here
    /// is evaluated on each call. Each spawn block follows the same pattern: test the RepeatButton
    /// and canSpawn, clear canSpawn, pick the prefab, instantiate it, raycast into
    /// rotation_selection, and set selected. The buttons differ only in rectangle, face and prefab.
    /// </summary>
    public void OnGUI () {
        // Panel background spanning the full width and the bottom fifth of the screen. Because its
        // top is boxY, it slides off screen together with the buttons when the panel is hidden.
        GUI.Box(new Rect(0,boxY,Screen.width*1,Screen.height*0.2f)," ");
        // Tab button centred horizontally: its x is 0.5 - 0.02 of the width and its width is 0.04
        // of the width. It sits a height of 0.05*Screen.height above boxY, so it rides along with
        // the panel edge. A click flips between the two states below.
        if (GUI.Button(new Rect(Screen.width*0.5f-Screen.width*0.02f,boxY-Screen.height*0.05f,Screen.width*0.04f,Screen.height*0.05f),tab)) 
            if (boxShow == true) {
                // Hide: boxY returns to Screen.height, pushing every panel row off the bottom of
                // the screen. The buttons are still called on each GUI pass but lie outside the
                // visible area.
                boxShow = false;
                tab = "^^";
                boxY = Screen.height;
            }
             else {
                // Show: on a 600-pixel-high screen boxY becomes 480, so the panel fills y 480–600
                // and the tab moves up to y 450.
                boxShow = true;
                tab = "vv";
                boxY = (int)(Screen.height*0.8f);
            }
        // First rockcap button, column k = 1 in the top row. On a 1000x600 screen with the panel
        // shown, its rectangle is x = 1000 - 1000 + 20 = 20, y = 480 + 12 = 492, 40 wide (0.08w -
        // 0.04w) and 36 high. canSpawn is tested after the RepeatButton call so that the button is
        // still drawn while spawning is blocked. Putting canSpawn first would short-circuit the
        // call and make every button vanish until the mouse is released.
        if (GUI.RepeatButton(new Rect(Screen.width*1+boxX+Screen.width*0.02f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),rockcap01) && canSpawn) {
            // Cleared before spawning so that later buttons in this same OnGUI pass, and repeat
            // reports from this held button, fail their canSpawn test.
            canSpawn = false;
            current = item5;
            // Spawns the prefab at the mouse's world x/y on the fixed plane z = 800, rotated 180
            // degrees about the z axis. The new object's own position is not adjusted afterwards.
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            // Casts from the main camera through the mouse pixel, up to 100 units, and writes the
            // RaycastHit straight into the @object field of the rotation_selection component on
            // this GameObject. The component is then marked selected. If that component is
            // missing, GetComponent gives null and the cast through "as" stays null, so these
            // member accesses throw.
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Narrow "TILT" button next to the first rockcap. Its width is 0.04w - 0.01w = 0.03w, and
        // its height is only 0.02h, a third of an image button's. On a 1000x600 screen with the
        // panel shown it occupies x 60–90 and y 492–504.
        if (GUI.RepeatButton(new Rect(Screen.width*1.04f+boxX+Screen.width*0.02f,boxY+Screen.height*0.02f,Screen.width*0.04f-Screen.width*0.01f,Screen.height*0.02f),"TILT") && canSpawn) {
            canSpawn = false;
            current = item6;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Second row of the rockcap01 column. This row starts 0.08h below boxY, so on a
        // 600-pixel-high screen it begins 48 pixels under the panel top, leaving a 12-pixel gap
        // after the first row's 36 pixels.
        if (GUI.RepeatButton(new Rect(Screen.width*1+boxX+Screen.width*0.02f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),rockcap01m) && canSpawn) {
            canSpawn = false;
            current = item7;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // TILT button for the second row of column k = 1.04, also 0.02h high.
        if (GUI.RepeatButton(new Rect(Screen.width*1.04f+boxX+Screen.width*0.02f,boxY+Screen.height*0.08f,Screen.width*0.04f-Screen.width*0.01f,Screen.height*0.02f),"TILT") && canSpawn) {
            canSpawn = false;
            current = item8;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Column k = 1.08, 0.08w to the right of the first rockcap. On a 1000-pixel-wide screen x
        // = 1080 - 1000 + 20 = 100.
        if (GUI.RepeatButton(new Rect(Screen.width*1.08f+boxX+Screen.width*0.02f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),rockcap02) && canSpawn) {
            canSpawn = false;
            current = item9;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Second-row rockcap02m button. It spawns item11, while the top-row TILT button in the
        // next column spawns item10.
        if (GUI.RepeatButton(new Rect(Screen.width*1.08f+boxX+Screen.width*0.02f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),rockcap02m) && canSpawn) {
            canSpawn = false;
            current = item11;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // TILT column k = 1.12, top row at height 0.02h. On a 600-pixel-high screen it covers y
        // boxY+12 to boxY+24.
        if (GUI.RepeatButton(new Rect(Screen.width*1.12f+boxX+Screen.width*0.02f,boxY+Screen.height*0.02f,Screen.width*0.04f-Screen.width*0.01f,Screen.height*0.02f),"TILT") && canSpawn) {
            canSpawn = false;
            current = item10;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // This TILT button is 0.04h high, twice the height of the top-row TILT buttons.
        if (GUI.RepeatButton(new Rect(Screen.width*1.12f+boxX+Screen.width*0.02f,boxY+Screen.height*0.08f,Screen.width*0.04f-Screen.width*0.01f,Screen.height*0.04f),"TILT") && canSpawn) {
            canSpawn = false;
            current = item12;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Column k = 1.16 holds the rockcap03 pair. Its TILT buttons sit inside the same column
        // with an offset of 0.06 instead of 0.02, which puts them 0.04w to the right of the image
        // buttons.
        if (GUI.RepeatButton(new Rect(Screen.width*1.16f+boxX+Screen.width*0.02f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),rockcap03) && canSpawn) {
            canSpawn = false;
            current = item13;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // With an offset of 0.06 in column 1.16, x is 0.16w + 0.06w = 0.22w, for example 220 on a
        // 1000-pixel-wide screen, directly right of the rockcap03 button at 180–220.
        if (GUI.RepeatButton(new Rect(Screen.width*1.16f+boxX+Screen.width*0.06f,boxY+Screen.height*0.02f,Screen.width*0.04f-Screen.width*0.01f,Screen.height*0.04f),"TILT") && canSpawn) {
            canSpawn = false;
            current = item14;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Second-row rockcap03m button, spawning item15.
        if (GUI.RepeatButton(new Rect(Screen.width*1.16f+boxX+Screen.width*0.02f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),rockcap03m) && canSpawn) {
            canSpawn = false;
            current = item15;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // TILT partner of rockcap03m, 0.04h high like its top-row partner.
        if (GUI.RepeatButton(new Rect(Screen.width*1.16f+boxX+Screen.width*0.06f,boxY+Screen.height*0.08f,Screen.width*0.04f-Screen.width*0.01f,Screen.height*0.04f),"TILT") && canSpawn) {
            canSpawn = false;
            current = item16;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Start of the block at k = 1.6. With boxX = -Screen.width its columns begin at 0.6w +
        // 0.02w, so x = 620 on a 1000-pixel-wide screen. Along each row the offset then grows by
        // 0.04 (0.02, 0.06, … 0.34), which lays the 40-pixel buttons edge to edge.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.02f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),squareblocky) && canSpawn) {
            canSpawn = false;
            current = item17;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Second column of the k = 1.6 block (offset 0.06), top row.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.06f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),squareblockym) && canSpawn) {
            canSpawn = false;
            current = item18;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.1f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),squarecraggy) && canSpawn) {
            canSpawn = false;
            current = item19;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Offset 0.14 gives x = 740 on a 1000-pixel-wide screen. The top row of this block
        // continues to offset 0.34, ending at x = 980–1020, which extends past the right edge of a
        // 1000-pixel-wide screen.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.14f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),squarecraggym) && canSpawn) {
            canSpawn = false;
            current = item20;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.18f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),squaresmooth) && canSpawn) {
            canSpawn = false;
            current = item21;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.22f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),squaresmoothm) && canSpawn) {
            canSpawn = false;
            current = item22;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // This button and the next both show triblocky but spawn different prefabs, item23 and
        // item24.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.26f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),triblocky) && canSpawn) {
            canSpawn = false;
            current = item23;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.3f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),triblocky) && canSpawn) {
            canSpawn = false;
            current = item24;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Last top-row slot at offset 0.34, spawning item26. The matching triblockym face in the
        // second row spawns item25.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.34f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),triblockym) && canSpawn) {
            canSpawn = false;
            current = item26;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Second row of the k = 1.6 block begins here, 0.08h below boxY, again at offset 0.02.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.02f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),triblockym) && canSpawn) {
            canSpawn = false;
            current = item25;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Two trismooth buttons (offsets 0.06 and 0.1) spawn item30 and item31.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.06f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),trismooth) && canSpawn) {
            canSpawn = false;
            current = item30;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.1f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),trismooth) && canSpawn) {
            canSpawn = false;
            current = item31;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Two trismoothm buttons spawn item33 and then item32, in reverse numeric order.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.14f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),trismoothm) && canSpawn) {
            canSpawn = false;
            current = item33;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.18f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),trismoothm) && canSpawn) {
            canSpawn = false;
            current = item32;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Third row, 0.14h below boxY. On a 600-pixel-high screen with the panel shown it covers y
        // 564–600, so its bottom lands exactly on the screen edge.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.02f,boxY+Screen.height*0.14f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),ruby) && canSpawn) {
            canSpawn = false;
            current = item35;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Emerald spawns item34 while ruby spawns item35, so the prefab numbers do not follow
        // left-to-right order in this row.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.06f,boxY+Screen.height*0.14f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),emerald) && canSpawn) {
            canSpawn = false;
            current = item34;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Sapphire button, third row, offset 0.1.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.1f,boxY+Screen.height*0.14f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),sapphire) && canSpawn) {
            canSpawn = false;
            current = item36;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Diamond button, third row, offset 0.14.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.14f,boxY+Screen.height*0.14f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),diamond) && canSpawn) {
            canSpawn = false;
            current = item37;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Amethyst button, third row, offset 0.18.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.18f,boxY+Screen.height*0.14f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),amethyst) && canSpawn) {
            canSpawn = false;
            current = item38;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Second-row tricraggy at offset 0.22 spawns item27. The tricraggy at offset 0.26 spawns
        // item39.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.22f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),tricraggy) && canSpawn) {
            canSpawn = false;
            current = item27;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.26f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),tricraggy) && canSpawn) {
            canSpawn = false;
            current = item39;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // tricraggym at offset 0.3 spawns item29.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.3f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),tricraggym) && canSpawn) {
            canSpawn = false;
            current = item29;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // tricraggym at offset 0.34, last slot of the second row, spawns item28.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.34f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),tricraggym) && canSpawn) {
            canSpawn = false;
            current = item28;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.34f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),tricraggym) && canSpawn) {
            canSpawn = false;
            current = item28;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Arch columns at k = 1.24, 1.28 and 1.32, each with a top-row and a second-row button. On
        // a 1000-pixel-wide screen they start at x = 260, 300 and 340. This leaves x 380–620 empty
        // before the k = 1.6 block.
        if (GUI.RepeatButton(new Rect(Screen.width*1.24f+boxX+Screen.width*0.02f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),archblocky) && canSpawn) {
            canSpawn = false;
            current = item40;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Second-row partner of archblocky in column 1.24.
        if (GUI.RepeatButton(new Rect(Screen.width*1.24f+boxX+Screen.width*0.02f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),archblockym) && canSpawn) {
            canSpawn = false;
            current = item41;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Column k = 1.28, top row.
        if (GUI.RepeatButton(new Rect(Screen.width*1.28f+boxX+Screen.width*0.02f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),archcraggy) && canSpawn) {
            canSpawn = false;
            current = item42;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        if (GUI.RepeatButton(new Rect(Screen.width*1.28f+boxX+Screen.width*0.02f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),archcraggym) && canSpawn) {
            canSpawn = false;
            current = item43;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Column k = 1.32, the last of the arch columns.
        if (GUI.RepeatButton(new Rect(Screen.width*1.32f+boxX+Screen.width*0.02f,boxY+Screen.height*0.02f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),archsmooth) && canSpawn) {
            canSpawn = false;
            current = item44;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        if (GUI.RepeatButton(new Rect(Screen.width*1.32f+boxX+Screen.width*0.02f,boxY+Screen.height*0.08f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),archsmoothm) && canSpawn) {
            canSpawn = false;
            current = item45;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Third-row slots at offsets 0.22–0.34 continue the gem row with the short cap pieces,
        // item46 to item49.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.22f,boxY+Screen.height*0.14f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),cap1short) && canSpawn) {
            canSpawn = false;
            current = item46;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.26f,boxY+Screen.height*0.14f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),cap1mshort) && canSpawn) {
            canSpawn = false;
            current = item47;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Offset 0.3 in the third row, spawning item48.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.3f,boxY+Screen.height*0.14f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),cap3short) && canSpawn) {
            canSpawn = false;
            current = item48;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Offset 0.34 in the third row reaches the same right-edge overflow as the top row.
        if (GUI.RepeatButton(new Rect(Screen.width*1.6f+boxX+Screen.width*0.34f,boxY+Screen.height*0.14f,Screen.width*0.08f-Screen.width*0.04f,Screen.height*0.06f),cap3mshort) && canSpawn) {
            canSpawn = false;
            current = item49;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // TILT button at 0.04h below boxY in column 1.04, stacked directly beneath the top-row
        // TILT button, which spans 0.02h–0.04h. Together they split the space beside the first
        // rockcap into two 0.02h strips.
        if (GUI.RepeatButton(new Rect(Screen.width*1.04f+boxX+Screen.width*0.02f,boxY+Screen.height*0.04f,Screen.width*0.04f-Screen.width*0.01f,Screen.height*0.02f),"TILT") && canSpawn) {
            canSpawn = false;
            current = item50;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // Same stacking for the second row: y starts at 0.1h, just under the TILT button at
        // 0.08h–0.1h.
        if (GUI.RepeatButton(new Rect(Screen.width*1.04f+boxX+Screen.width*0.02f,boxY+Screen.height*0.1f,Screen.width*0.04f-Screen.width*0.01f,Screen.height*0.02f),"TILT") && canSpawn) {
            canSpawn = false;
            current = item51;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
        // In column 1.12 this button sits at 0.04h–0.06h, under the item10 TILT button. The
        // second-row TILT button in that column starts at 0.08h, which leaves a 0.02h gap between
        // them.
        if (GUI.RepeatButton(new Rect(Screen.width*1.12f+boxX+Screen.width*0.02f,boxY+Screen.height*0.04f,Screen.width*0.04f-Screen.width*0.01f,Screen.height*0.02f),"TILT") && canSpawn) {
            canSpawn = false;
            current = item52;
            Instantiate(current,new Vector3(worldMouse.x,worldMouse.y,800),Quaternion.Euler(0,0,180));
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out (gameObject.GetComponent("rotation_selection") as rotation_selection).@object,100);
            (gameObject.GetComponent("rotation_selection") as rotation_selection).selected = true;
        }
    }
}
