// Part of the plain stand-in for the Unity engine (see README): the immediate-mode GUI. Nothing is drawn; the
// Repaint pass records what would be drawn, and input passes make the controls react.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum EventType { MouseDown, MouseUp, MouseDrag, KeyDown, ScrollWheel, Repaint, Layout }

    public class Event
    {
        internal Vector2 screenMouse;
        internal int button;
        public static Event current { get; internal set; }
        public EventType type { get; internal set; }
        /// <summary>The mouse in the coordinates of the GUI calls: through the matrix, inside the current window.</summary>
        public Vector2 mousePosition => GUI.ToLocal(screenMouse);
    }

    public class GUIContent
    {
        internal string text, tooltip;
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
    }

    public class GUIStyle
    {
        public string name { get; set; } = "";
        public RectOffset padding { get; } = new RectOffset();
        public Vector2 contentOffset { internal get; set; }
        public int fontSize { internal get; set; }
    }

    /// <summary>A 2D affine map: p' = (a x + c y + x0, b x + d y + y0).</summary>
    internal struct Affine
    {
        internal float a, b, c, d, x0, y0;
        internal static Affine Identity => new Affine { a = 1, d = 1 };
        internal Vector2 Apply(Vector2 p) => new Vector2(a * p.x + c * p.y + x0, b * p.x + d * p.y + y0);
        internal Vector2 Invert(Vector2 p)
        {
            float det = a * d - b * c, px = p.x - x0, py = p.y - y0;
            return new Vector2((d * px - c * py) / det, (a * py - b * px) / det);
        }
        internal Affine Then(Affine l) => new Affine
        {
            a = a * l.a + c * l.b, b = b * l.a + d * l.b, c = a * l.c + c * l.d, d = b * l.c + d * l.d,
            x0 = a * l.x0 + c * l.y0 + x0, y0 = b * l.x0 + d * l.y0 + y0
        };
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            // Cosine and sine are rounded to six decimal places, so a 90-degree turn gives exactly
            // 0 and 1; Unity builds its rotation matrix from unrounded values.
            float cos = (float)Math.Round(Math.Cos(angle * Math.PI / 180), 6), sin = (float)Math.Round(Math.Sin(angle * Math.PI / 180), 6);
            GUI.matrix = GUI.matrix.Then(new Affine
            {
                a = cos, b = sin, c = -sin, d = cos,
                x0 = pivot.x - cos * pivot.x + sin * pivot.y, y0 = pivot.y - sin * pivot.x - cos * pivot.y
            });
        }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetLastRect() => GUI.lastRect;
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static string tooltip { get; internal set; } = "";
        /// <summary>
        /// The colour is kept, but nothing here reads it, so recorded controls carry no tint,
        /// whereas Unity tints whatever it draws after the colour is set.
        /// </summary>
        public static Color color { get; set; } = Color.white;
        public static int depth { internal get; set; }

        /// <summary>An interactive control: the behaviour whose OnGUI drew it, its window (-1: none) and its number there.</summary>
        internal struct Key
        {
            internal MonoBehaviour b; internal int window, n;
            internal bool Is(Key k) => ReferenceEquals(b, k.b) && window == k.window && n == k.n;
        }
        /// <summary>An interactive control seen in the Layout pass, to find which one a mouse press reaches.</summary>
        struct Seen { internal Key key; internal Rect rect; internal Rect? clip; internal Affine matrix; internal Vector2 offset; internal bool modal; }

        internal static Affine matrix = Affine.Identity;
        internal static Rect lastRect;
        internal static readonly List<UnityHost.Drawn> drawn = new List<UnityHost.Drawn>();
        static readonly List<Seen> seen = new List<Seen>();
        static readonly Dictionary<MonoBehaviour, int> depths = new Dictionary<MonoBehaviour, int>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<MonoBehaviour, List<int>> zorder = new Dictionary<MonoBehaviour, List<int>>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<int, int> counts = new Dictionary<int, int>();
        static MonoBehaviour current;
        static Vector2 offset;
        static Rect? clip;   // the current window's rect, outside which its controls are neither seen nor hit
        static int window = -1;
        static bool inModal, modal;
        static Key? hot;

        internal static void Reset()
        {
            drawn.Clear(); seen.Clear(); depths.Clear(); zorder.Clear();
            hot = null; modal = false; depth = 0; tooltip = ""; color = Color.white; Event.current = null;
        }

        internal static Vector2 ToLocal(Vector2 screen)
        {
            var p = matrix.Invert(screen);
            return new Vector2(p.x - offset.x, p.y - offset.y);
        }

        static int Depth(MonoBehaviour b) => depths.TryGetValue(b, out var d) ? d : 0;

        /// <summary>Step 5 of the frame: Layout, Repaint, then one pass per input event; lower depth gets input first.</summary>
        internal static void RunFrame(List<MonoBehaviour> behaviours)
        {
            drawn.Clear(); seen.Clear();
            modal = false;
            Pass(behaviours.OrderBy(Depth).ToList(), EventType.Layout, Input.mouse, 0);
            var order = behaviours.OrderBy(Depth).ToList();   // again, with the depths the Layout pass set
            Pass(behaviours.OrderBy(b => -Depth(b)).ToList(), EventType.Repaint, Input.mouse, 0);
            foreach (var e in Input.events.ToArray())
            {
                if (e.type == EventType.MouseDown && e.button == 0) hot = Pick(order, e.pos);
                Pass(order, e.type, e.pos, e.button);
                if (e.type == EventType.MouseUp && e.button == 0) hot = null;
            }
        }

        static void Pass(List<MonoBehaviour> behaviours, EventType type, Vector2 mouse, int button)
        {
            Event.current = new Event { type = type, screenMouse = mouse, button = button };
            foreach (var b in behaviours)
            {
                if (!b.live) continue;
                current = b; matrix = Affine.Identity; offset = new Vector2(0, 0); clip = null; window = -1; inModal = false;
                counts.Clear(); tooltip = ""; depth = Depth(b);
                UnityHost.Call(b, "OnGUI", null);
                depths[b] = depth;
            }
            current = null; matrix = Affine.Identity; offset = new Vector2(0, 0);
        }

        /// <summary>The control a press at this screen point reaches: windows (front first) before the rest, then the first drawn.</summary>
        static Key? Pick(List<MonoBehaviour> order, Vector2 mouse)
        {
            Seen? best = null;
            foreach (var s in seen)
            {
                var p = s.matrix.Invert(mouse);
                if ((modal && !s.modal) || !s.rect.Contains(new Vector2(p.x - s.offset.x, p.y - s.offset.y)) || (s.clip != null && !s.clip.Value.Contains(p))) continue;
                if (best == null || Rank(order, s).CompareTo(Rank(order, best.Value)) < 0) best = s;
            }
            return best?.key;
        }

        static (int, int) Rank(List<MonoBehaviour> order, Seen s) =>
            (order.IndexOf(s.key.b), s.key.window < 0 ? int.MaxValue : Windows(s.key.b).IndexOf(s.key.window));

        static List<int> Windows(MonoBehaviour b)
        {
            if (!zorder.TryGetValue(b, out var list)) zorder[b] = list = new List<int>();
            return list;
        }

        static void Draw(string kind, Rect r, string text, string tip, GUIStyle style, int win)
        {
            if (Event.current.type != EventType.Repaint) return;
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            float l = r.x + offset.x, t = r.y + offset.y, rr = l + r.width, b = t + r.height;
            if (clip != null) (l, t, rr, b) = (Math.Max(l, clip.Value.x), Math.Max(t, clip.Value.y), Math.Min(rr, clip.Value.x + clip.Value.width), Math.Min(b, clip.Value.y + clip.Value.height));
            foreach (var c in new[] { new Vector2(l, t), new Vector2(rr, t), new Vector2(l, b), new Vector2(rr, b) })
            {
                var p = matrix.Apply(c);
                x0 = Math.Min(x0, p.x); y0 = Math.Min(y0, p.y); x1 = Math.Max(x1, p.x); y1 = Math.Max(y1, p.y);
            }
            drawn.Add(new UnityHost.Drawn(kind, new Rect(x0, y0, Math.Max(0, x1 - x0), Math.Max(0, y1 - y0)), text ?? "", tip ?? "", style?.name ?? "", win));
        }

        /// <summary>Draws an interactive control; true when it holds the mouse (pressed on it, not blocked by a modal window).</summary>
        static bool Control(string kind, Rect r, string text, string tip, GUIStyle style, out bool inside)
        {
            counts.TryGetValue(window, out int n);
            counts[window] = n + 1;
            var key = new Key { b = current, window = window, n = n };
            if (Event.current.type == EventType.Layout) seen.Add(new Seen { key = key, rect = r, clip = clip, matrix = matrix, offset = offset, modal = inModal });
            Draw(kind, r, text, tip, style, window);
            lastRect = r;
            inside = r.Contains(Event.current.mousePosition) && (clip == null || clip.Value.Contains(matrix.Invert(Event.current.screenMouse)));
            if (inside && !string.IsNullOrEmpty(tip)) tooltip = tip;
            return hot != null && hot.Value.Is(key) && (!modal || inModal);
        }

        static bool Released(bool held, bool inside) => held && inside && Event.current.type == EventType.MouseUp && Event.current.button == 0;

        static bool DoButton(Rect r, string text, string tip, GUIStyle style) =>
            Released(Control("Button", r, text, tip, style, out bool inside), inside);

        static bool DoRepeatButton(Rect r, string text, GUIStyle style)
        {
            bool held = Control("RepeatButton", r, text, "", style, out bool inside);
            var type = Event.current.type;
            return held && inside && Input.GetMouseButton(0) && type != EventType.Layout && type != EventType.MouseUp;
        }

        static bool Dragging(bool held) => held && (Event.current.type == EventType.MouseDown || Event.current.type == EventType.MouseDrag);

        static Rect DoWindow(int id, Rect rect, WindowFunction func, string text, GUIStyle style, bool isModal)
        {
            Draw("Window", rect, text, "", style, id);
            var windows = Windows(current);
            if (!windows.Contains(id)) windows.Insert(0, id);
            if (isModal && Event.current.type == EventType.Layout) modal = true;
            var saved = (offset, clip, window, inModal);
            offset = new Vector2(offset.x + rect.x, offset.y + rect.y); window = id; inModal |= isModal;
            clip = new Rect(offset.x, offset.y, rect.width, rect.height);
            func(id);
            (offset, clip, window, inModal) = saved;
            return rect;
        }

        static string Name(Texture image) => image == null ? "" : image.name;

        public static bool Button(Rect position, string text, GUIStyle style) => DoButton(position, text, "", style);
        public static bool Button(Rect position, string text) => DoButton(position, text, "", new GUIStyle { name = "button" });
        public static bool Button(Rect position, GUIContent content, GUIStyle style) => DoButton(position, content.text, content.tooltip, style);
        public static bool Button(Rect position, Texture image, GUIStyle style) => DoButton(position, Name(image), "", style);
        public static bool RepeatButton(Rect position, string text) => DoRepeatButton(position, text, new GUIStyle { name = "button" });
        public static bool RepeatButton(Rect position, Texture image) => DoRepeatButton(position, Name(image), new GUIStyle { name = "button" });
        public static bool Toggle(Rect position, bool value, Texture image, GUIStyle style) =>
            Released(Control("Toggle", position, Name(image), "", style, out bool inside), inside) ? !value : value;
        /// <summary>
        /// The thumb style is never used and the value follows the mouse straight from the rect's
        /// left edge to its right, while Unity sizes and draws the thumb from that style.
        /// </summary>
        public static float HorizontalSlider(Rect position, float value, float left, float right, GUIStyle slider, GUIStyle thumb)
        {
            if (!Dragging(Control("Slider", position, "", "", slider, out _))) return value;
            return left + (right - left) * Mathf.Clamp01((Event.current.mousePosition.x - position.x) / position.width);
        }
        public static float VerticalScrollbar(Rect position, float value, float size, float top, float bottom)
        {
            if (!Dragging(Control("Scrollbar", position, "", "", new GUIStyle { name = "verticalscrollbar" }, out _))) return value;
            return top + (bottom - size - top) * Mathf.Clamp01((Event.current.mousePosition.y - position.y) / position.height);
        }
        public static Rect ModalWindow(int id, Rect rect, WindowFunction func, string text, GUIStyle style) => DoWindow(id, rect, func, text, style, true);
        public static Rect Window(int id, Rect rect, WindowFunction func, string text, GUIStyle style) => DoWindow(id, rect, func, text, style, false);
        public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", position, text, "", style, window); lastRect = position; }
        public static void Box(Rect position, string text) => Box(position, text, new GUIStyle { name = "box" });
        public static void Box(Rect position, Texture image, GUIStyle style) => Box(position, Name(image), style);
        public static void BringWindowToBack(int id) { var w = Windows(current); w.Remove(id); w.Add(id); }
        public static void BringWindowToFront(int id) { var w = Windows(current); w.Remove(id); w.Insert(0, id); }
        public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text, "", style, window); lastRect = position; }
    }

    public static partial class UnityHost
    {
        /// <summary>One thing the last Repaint pass drew: kind (Button, RepeatButton, Toggle, Box, Label, Slider,
        /// Scrollbar, Window), screen rect (origin top left), text (a texture's name), tooltip, style name, window id or -1.</summary>
        public sealed record Drawn(string Kind, Rect Rect, string Text, string Tooltip, string Style, int Window);

        /// <summary>What the last frame's Repaint pass drew, back to front.</summary>
        public static IReadOnlyList<Drawn> DrawnControls => GUI.drawn;

        /// <summary>Clicks (as Click, with the given mouse button) the centre of the last frame's control whose text,
        /// tooltip or style name is label (buttons and toggles first); false when there is none.</summary>
        public static bool ClickControl(string label, int button = 0)
        {
            Drawn hit = null;
            foreach (var d in GUI.drawn)
                if ((d.Text == label || d.Tooltip == label || d.Style == label) && (hit == null || !Clickable(hit) && Clickable(d))) hit = d;
            if (hit == null) return false;
            Click(hit.Rect.x + hit.Rect.width / 2, hit.Rect.y + hit.Rect.height / 2, button);
            return true;
        }

        static bool Clickable(Drawn d) => d.Kind == "Button" || d.Kind == "RepeatButton" || d.Kind == "Toggle";
    }
}
