/*
 * Drives the level camera from mouse and keyboard. Start copies the bounds, zoom limits, scroll
 * speed and start point from the Level_Properties on this object, collects every object tagged
 * Camera as a parallax camera, and opens fully zoomed out. Each Update pans by left-mouse drag, by
 * edge hovering when the edgeScroll preference is 1, and by WASD or arrow keys. It then zooms by
 * middle-drag, the plus and minus keys or the wheel, resizing the parallax cameras in step, and
 * pulls the view back inside the level. last_frame and the four velocity vectors carry state
 * between frames.
 */
using UnityEngine;

[System.Serializable]
public class Camera_Controller : MonoBehaviour
{
    /// <summary>
    /// SmoothDamp velocity state kept across frames; in the pan code velocityX goes with the minX
    /// target, velocityXR with maxX, velocityY with maxY and velocityYR with minY.
    /// </summary>
    private Vector3 velocityX = Vector3.zero;
    private Vector3 velocityXR = Vector3.zero;
    private Vector3 velocityY = Vector3.zero;
    private Vector3 velocityYR = Vector3.zero;
    private Vector3 worldMouse;
    private float minX, minY, maxX, maxY;
    private float minZoom, maxZoom;
    private Vector3 cameraCenter;
    /// <summary>
    /// Visible world width divided by orthographicSize, measured once in Start; times the current
    /// size and halved, it gives the half-width at any zoom. Example: 16 units wide at size 5 gives
    /// 3.2, so at size 10 the left pan target is minX + 16.
    /// </summary>
    private float cameraSlopeX;
    /// <summary>
    /// Measured bottom minus top, the reverse of cameraSlopeX's order, so it is negative when world
    /// y grows upward on screen; the Y targets use it in the same formula as X.
    /// </summary>
    private float cameraSlopeY;
    private float scrollSpeed;
    private float scroll;
    /// <summary>
    /// Gates drag panning, zooming and the bounds correction; edge and keyboard panning run whether
    /// or not it is set.
    /// </summary>
    public bool can_scroll;
    /// <summary>
    /// Loaded from the scroll_speed preference, default 1, and multiplied into the maximum speed of
    /// edge and keyboard panning.
    /// </summary>
    public float scrollMultiplier;
    private Camera[] parallax_cameras;
    /// <summary>
    /// Mouse position from the previous Update, used for the drag delta; it is zero before the
    /// first Update, so on that frame the delta is the whole mouse position.
    /// </summary>
    public Vector3 last_frame;

    public virtual void Start()
    {
        GameObject[] cameraObjects = GameObject.FindGameObjectsWithTag("Camera");
        parallax_cameras = new Camera[cameraObjects.Length];
        for (int i = 0; i < cameraObjects.Length; i++) parallax_cameras[i] = (Camera)cameraObjects[i].GetComponent(typeof(Camera));
        // Each value comes from its own GetComponent lookup; without a Level_Properties on this
        // object the first field access throws and the rest of Start never runs.
        maxX = ((Level_Properties)this.gameObject.GetComponent(typeof(Level_Properties))).maxX;
        maxY = ((Level_Properties)this.gameObject.GetComponent(typeof(Level_Properties))).maxY;
        minX = ((Level_Properties)this.gameObject.GetComponent(typeof(Level_Properties))).minX;
        minY = ((Level_Properties)this.gameObject.GetComponent(typeof(Level_Properties))).minY;
        maxZoom = ((Level_Properties)this.gameObject.GetComponent(typeof(Level_Properties))).maxZoom;
        minZoom = ((Level_Properties)this.gameObject.GetComponent(typeof(Level_Properties))).minZoom;
        scrollSpeed = ((Level_Properties)this.gameObject.GetComponent(typeof(Level_Properties))).scrollSpeed;
        cameraCenter = new Vector3((((Level_Properties)this.gameObject.GetComponent(typeof(Level_Properties))).cameraStart.x), ((Level_Properties)this.gameObject.GetComponent(typeof(Level_Properties))).cameraStart.y, 820);
        scrollMultiplier = PlayerPrefs.GetFloat("scroll_speed", 1);
        this.transform.position = cameraCenter;
        // maxZoom is the largest orthographic size, so the level opens fully zoomed out.
        this.camera.orthographicSize = maxZoom;
        velocityX = Vector3.zero;
        velocityY = Vector3.zero;
        velocityXR = Vector3.zero;
        velocityYR = Vector3.zero;
        cameraSlopeX = (Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x) / this.camera.orthographicSize;
        cameraSlopeY = (Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y - Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).y) / this.camera.orthographicSize;
        can_scroll = true;
    }

    public virtual void Update()
    {
        worldMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // World displacement of the mouse since the last frame: both the screen delta and the
        // screen origin are converted, and subtracting them cancels the camera position, leaving
        // only the offset in world units.
        Vector3 change = this.camera.ScreenToWorldPoint(Input.mousePosition - last_frame) - this.camera.ScreenToWorldPoint(new Vector3(0, 0, 800));
        if (can_scroll)
        {
            if (Input.GetMouseButton(0))
            {
                // Drag moves the camera opposite the mouse so the scene follows the cursor. Each
                // axis moves only if the view edge it approaches stays within the bounds; that
                // edge is the centre plus or minus orthographicSize*aspect, or orthographicSize on
                // Y. Otherwise that axis skips the whole step instead of moving part of the way.
                if (change.x >= 0)
                {
                    if (this.transform.position.x - change.x - (this.camera.orthographicSize * this.camera.aspect) >= minX) this.transform.position = new Vector3(this.transform.position.x - change.x, this.transform.position.y, this.transform.position.z);
                }
                else
                {
                    if (this.transform.position.x - change.x + (this.camera.orthographicSize * this.camera.aspect) <= maxX) this.transform.position = new Vector3(this.transform.position.x - change.x, this.transform.position.y, this.transform.position.z);
                }
                if (change.y >= 0)
                {
                    if (this.transform.position.y - change.y - (this.camera.orthographicSize) >= minY) this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - change.y, this.transform.position.z);
                }
                else
                {
                    if (this.transform.position.y - change.y + (this.camera.orthographicSize) <= maxY) this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - change.y, this.transform.position.z);
                }
            }
        }
        // Stored after the drag so the next frame's delta starts here, even while can_scroll is
        // false.
        last_frame = Input.mousePosition;
        if (PlayerPrefs.GetInt("edgeScroll", 1) == 1)
        {
            // An axis pans only while the view is smaller than the level on it:
            // orthographicSize*aspect against half the level width, and orthographicSize against
            // half the level height.
            if ((this.camera.orthographicSize * this.camera.aspect) < ((maxX - minX) / 2))
            {
                // Hovering within 0.01 pixels of an edge pulls the view toward the half-screen-in
                // target for that side. smoothTime 0.01 makes SmoothDamp near-instant, so maxSpeed
                // sets the pace; with scrollSpeed 20 and multiplier 1.5 it is capped at 30 units
                // per second.
                if (Input.mousePosition.x < 0.01f) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(minX + ((cameraSlopeX * this.camera.orthographicSize) / 2), this.transform.position.y, this.transform.position.z), ref velocityX, 0.01f, scrollSpeed * scrollMultiplier);
                if (Input.mousePosition.x > Screen.width * 0.99f) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(maxX - ((cameraSlopeX * this.camera.orthographicSize) / 2), this.transform.position.y, this.transform.position.z), ref velocityXR, 0.01f, scrollSpeed * scrollMultiplier);
            }
            if ((this.camera.orthographicSize) < ((maxY - minY) / 2))
            {
                if (Input.mousePosition.y < 0.01f) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(this.transform.position.x, maxY - ((cameraSlopeY * this.camera.orthographicSize) / 2), this.transform.position.z), ref velocityY, 0.01f, scrollSpeed * scrollMultiplier);
                if (Input.mousePosition.y > Screen.height * 0.99f) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(this.transform.position.x, minY + ((cameraSlopeY * this.camera.orthographicSize) / 2), this.transform.position.z), ref velocityYR, 0.01f, scrollSpeed * scrollMultiplier);
            }
            // Keyboard panning is repeated in both branches so it works with edge scrolling on or
            // off. It shares velocity fields with the edge code, so a key and a hovered edge in
            // the same direction each step SmoothDamp in the same frame.
            if ((this.camera.orthographicSize * this.camera.aspect) < ((maxX - minX) / 2))
            {
                if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(minX + ((cameraSlopeX * this.camera.orthographicSize) / 2), this.transform.position.y, this.transform.position.z), ref velocityX, 0.01f, scrollSpeed * scrollMultiplier);
                if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(maxX - ((cameraSlopeX * this.camera.orthographicSize) / 2), this.transform.position.y, this.transform.position.z), ref velocityXR, 0.01f, scrollSpeed * scrollMultiplier);
            }
            if ((this.camera.orthographicSize) < ((maxY - minY) / 2))
            {
                if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(this.transform.position.x, maxY - ((cameraSlopeY * this.camera.orthographicSize) / 2), this.transform.position.z), ref velocityY, 0.01f, scrollSpeed * scrollMultiplier);
                if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow)) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(this.transform.position.x, minY + ((cameraSlopeY * this.camera.orthographicSize) / 2), this.transform.position.z), ref velocityYR, 0.01f, scrollSpeed * scrollMultiplier);
            }
        }
        else
        {
            if ((this.camera.orthographicSize * this.camera.aspect) < ((maxX - minX) / 2))
            {
                if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(minX + ((cameraSlopeX * this.camera.orthographicSize) / 2), this.transform.position.y, this.transform.position.z), ref velocityX, 0.01f, scrollSpeed * scrollMultiplier);
                if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(maxX - ((cameraSlopeX * this.camera.orthographicSize) / 2), this.transform.position.y, this.transform.position.z), ref velocityXR, 0.01f, scrollSpeed * scrollMultiplier);
            }
            if ((this.camera.orthographicSize) < ((maxY - minY) / 2))
            {
                if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(this.transform.position.x, maxY - ((cameraSlopeY * this.camera.orthographicSize) / 2), this.transform.position.z), ref velocityY, 0.01f, scrollSpeed * scrollMultiplier);
                if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow)) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(this.transform.position.x, minY + ((cameraSlopeY * this.camera.orthographicSize) / 2), this.transform.position.z), ref velocityYR, 0.01f, scrollSpeed * scrollMultiplier);
            }
        }
        if (can_scroll)
        {
            // Plus and minus give one unit per press, since GetKeyDown fires only on the first
            // frame. Middle-drag takes a fifth of the vertical mouse axis, and the wheel is
            // doubled. Positive scroll zooms in.
            if (Input.GetMouseButton(2))
            {
                scroll = Input.GetAxis("Mouse Y") / 5;
            }
            else if (Input.GetKeyDown(KeyCode.Equals) || Input.GetKeyDown(KeyCode.KeypadPlus))
            {
                scroll = 1;
            }
            else if (Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.KeypadMinus))
            {
                scroll = -1;
            }
            else
            {
                scroll = 2 * Input.GetAxis("Mouse ScrollWheel");
            }

            // Positive scroll shrinks orthographicSize toward minZoom, and negative scroll grows
            // it toward maxZoom. At or below minZoom only zooming out is accepted, and at or above
            // maxZoom only zooming in. A step that would pass a limit lands exactly on it.
            if (this.camera.orthographicSize <= minZoom)
            {
                if (scroll < 0)
                {
                    if (this.camera.orthographicSize - scroll > maxZoom)
                    {
                        // Each parallax camera changes by the main change scaled by its depth/3,
                        // so depth 3 moves one for one. The loop runs before the main size is set
                        // because the step is computed from the current main size. Example:
                        // minZoom 4, size 4, maxZoom 10 and scroll -8 give 12 > 10, so the size
                        // becomes 10 and a depth-3 camera grows by 6.
                        for (int i = 0; i < parallax_cameras.Length; i++) parallax_cameras[i].orthographicSize = parallax_cameras[i].orthographicSize - ((this.camera.orthographicSize - maxZoom) * parallax_cameras[i].depth / 3);
                        this.camera.orthographicSize = this.camera.orthographicSize - (this.camera.orthographicSize - maxZoom);
                    }
                    else
                    {
                        this.camera.orthographicSize = this.camera.orthographicSize - scroll;
                        for (int i = 0; i < parallax_cameras.Length; i++) parallax_cameras[i].orthographicSize = parallax_cameras[i].orthographicSize - (scroll * parallax_cameras[i].depth / 3);
                    }
                }
            }
            else if (this.camera.orthographicSize >= maxZoom)
            {
                if (scroll > 0)
                {
                    if (this.camera.orthographicSize - scroll < minZoom)
                    {
                        for (int i = 0; i < parallax_cameras.Length; i++) parallax_cameras[i].orthographicSize = parallax_cameras[i].orthographicSize - ((this.camera.orthographicSize - minZoom) * parallax_cameras[i].depth / 3);
                        this.camera.orthographicSize = this.camera.orthographicSize - (this.camera.orthographicSize - minZoom);
                    }
                    else
                    {
                        this.camera.orthographicSize = this.camera.orthographicSize - scroll;
                        for (int i = 0; i < parallax_cameras.Length; i++) parallax_cameras[i].orthographicSize = parallax_cameras[i].orthographicSize - (scroll * parallax_cameras[i].depth / 3);
                    }
                }
            }
            else
            {
                if (scroll > 0)
                {
                    // Example: minZoom 3, size 4 and scroll 2 give 2 < 3, so the size snaps to 3
                    // and each parallax camera shrinks by 1 × depth/3.
                    if (this.camera.orthographicSize - scroll < minZoom)
                    {
                        for (int i = 0; i < parallax_cameras.Length; i++) parallax_cameras[i].orthographicSize = parallax_cameras[i].orthographicSize - ((this.camera.orthographicSize - minZoom) * parallax_cameras[i].depth / 3);
                        this.camera.orthographicSize = this.camera.orthographicSize - (this.camera.orthographicSize - minZoom);
                    }
                    else
                    {
                        this.camera.orthographicSize = this.camera.orthographicSize - scroll;
                        for (int i = 0; i < parallax_cameras.Length; i++) parallax_cameras[i].orthographicSize = parallax_cameras[i].orthographicSize - (scroll * parallax_cameras[i].depth / 3);
                    }
                }
                else if (scroll < 0)
                {
                    if (this.camera.orthographicSize - scroll > maxZoom)
                    {
                        for (int i = 0; i < parallax_cameras.Length; i++) parallax_cameras[i].orthographicSize = parallax_cameras[i].orthographicSize - ((this.camera.orthographicSize - maxZoom) * parallax_cameras[i].depth / 3);
                        this.camera.orthographicSize = this.camera.orthographicSize - (this.camera.orthographicSize - maxZoom);
                    }
                    else
                    {
                        this.camera.orthographicSize = this.camera.orthographicSize - scroll;
                        for (int i = 0; i < parallax_cameras.Length; i++) parallax_cameras[i].orthographicSize = parallax_cameras[i].orthographicSize - (scroll * parallax_cameras[i].depth / 3);
                    }
                }
            }
            // Zooming may leave the view reaching past the level, so the position is corrected. A
            // centre between minX + half-width and maxX - half-width is left alone. A centre past
            // either limit is damped to it with smoothTime 0.001, close to a snap. A centre that
            // fails both limits at once jumps to the level middle.
            if ((this.camera.orthographicSize * this.camera.aspect) < ((maxX - minX) / 2))
            {
                if (!(this.transform.position.x >= minX + ((cameraSlopeX * this.camera.orthographicSize) / 2)))
                {
                    if (!(this.transform.position.x <= maxX - ((cameraSlopeX * this.camera.orthographicSize) / 2))) this.transform.position = new Vector3(0.5f * (maxX + minX), this.transform.position.y, this.transform.position.z);
                    else this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(minX + ((cameraSlopeX * this.camera.orthographicSize) / 2), this.transform.position.y, this.transform.position.z), ref velocityXR, 0.001f);
                }
                else if (!(this.transform.position.x <= maxX - ((cameraSlopeX * this.camera.orthographicSize) / 2))) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(maxX - ((cameraSlopeX * this.camera.orthographicSize) / 2), this.transform.position.y, this.transform.position.z), ref velocityX, 0.001f);
            }
            else
            {
                // The view is at least as wide as the level, so it is centred horizontally.
                this.transform.position = new Vector3(0.5f * (maxX + minX), this.transform.position.y, this.transform.position.z);
            }
            // The same correction on Y, except that failing both limits damps toward the middle
            // instead of jumping, and a view at least as tall as the level is centred directly.
            if ((this.camera.orthographicSize) < ((maxY - minY) / 2))
            {
                if (!(this.transform.position.y >= minY + ((cameraSlopeY * this.camera.orthographicSize) / 2)))
                {
                    if (!(this.transform.position.y <= maxY - ((cameraSlopeY * this.camera.orthographicSize) / 2))) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(this.transform.position.x, 0.5f * (minY + maxY), this.transform.position.z), ref velocityYR, 0.001f);
                    else this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(this.transform.position.x, minY + ((cameraSlopeY * this.camera.orthographicSize) / 2), this.transform.position.z), ref velocityYR, 0.001f);
                }
                else if (!(this.transform.position.y <= maxY - ((cameraSlopeY * this.camera.orthographicSize) / 2))) this.transform.position = Vector3.SmoothDamp(this.transform.position, new Vector3(this.transform.position.x, maxY - ((cameraSlopeY * this.camera.orthographicSize) / 2), this.transform.position.z), ref velocityY, 0.001f);
            }
            else
            {
                this.transform.position = new Vector3(this.transform.position.x, 0.5f * (maxY + minY), this.transform.position.z);
            }
        }
    }
}
