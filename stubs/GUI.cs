// Part of the plain stand-in for the Unity engine (see README): the immediate-mode GUI. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType { MouseDown, MouseUp, KeyDown, ScrollWheel, Repaint, Layout }

    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type { get; internal set; }
        public Vector2 mousePosition { get; internal set; }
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
        public Vector2 contentOffset { get; set; }
        public int fontSize { get; set; }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot) { }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetLastRect() => new Rect(0, 0, 1, 1);
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static string tooltip { get; set; } = "";
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }

        internal static void RunFrame(List<MonoBehaviour> behaviours) { }

        public static bool Button(Rect position, string text, GUIStyle style) => false;
        public static bool Button(Rect position, string text) => false;
        public static bool Button(Rect position, GUIContent content, GUIStyle style) => false;
        public static bool Button(Rect position, Texture image, GUIStyle style) => false;
        public static bool RepeatButton(Rect position, string text) => false;
        public static bool RepeatButton(Rect position, Texture image) => false;
        public static bool Toggle(Rect position, bool value, Texture image, GUIStyle style) => value;
        public static float HorizontalSlider(Rect position, float value, float left, float right, GUIStyle slider, GUIStyle thumb) => value;
        public static float VerticalScrollbar(Rect position, float value, float size, float top, float bottom) => value;
        public static Rect ModalWindow(int id, Rect rect, WindowFunction func, string text, GUIStyle style) => rect;
        public static Rect Window(int id, Rect rect, WindowFunction func, string text, GUIStyle style) => rect;
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, Texture image, GUIStyle style) { }
        public static void BringWindowToBack(int id) { }
        public static void BringWindowToFront(int id) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
    }
}
