// Part of the plain stand-in for the Unity engine (see README): keyboard and mouse input, fed by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, A, C, D, E, G, K, R, S, W, BackQuote, Equals, Minus, Escape, Tab, KeypadMinus, KeypadPlus,
        UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }

    public static class Input
    {
        // The state of this frame; the mouse is kept in GUI coordinates (origin top left).
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static readonly bool[] buttons = new bool[3], pressed = new bool[3], released = new bool[3];
        internal static string typed = "";
        internal static Vector2 mouse, lastMouse;
        internal static float wheel;
        /// <summary>The GUI events of this frame, in order: one OnGUI pass each.</summary>
        internal static readonly List<(EventType type, Vector2 pos, int button)> events = new List<(EventType, Vector2, int)>();

        static readonly HashSet<string> names = Names();
        static HashSet<string> Names()
        {
            var set = new HashSet<string>(("backspace,tab,clear,return,pause,escape,space,delete,enter,insert,home,end,page up,page down,"
                + "up,down,left,right,numlock,caps lock,scroll lock,right shift,left shift,right ctrl,left ctrl,right alt,left alt,"
                + "right cmd,left cmd,left super,right super,alt gr,help,print screen,sys req,break,menu,[.],[/],[*],[-],[+],[equals]").Split(','));
            foreach (char c in "abcdefghijklmnopqrstuvwxyz0123456789!\"#$&'()*+,-./:;<=>?@[\\]^_`") set.Add(c.ToString());
            for (int i = 0; i < 10; i++) set.Add("[" + i + "]");
            for (int i = 1; i <= 15; i++) set.Add("f" + i);
            return set;
        }

        internal static string Known(string name)
        {
            if (!names.Contains(name)) throw new ArgumentException("No key called '" + name + "'");
            return name;
        }

        internal static string Name(KeyCode key)
        {
            switch (key)
            {
                case KeyCode.BackQuote: return "`";
                case KeyCode.Equals: return "=";
                case KeyCode.Minus: return "-";
                case KeyCode.KeypadMinus: return "[-]";
                case KeyCode.KeypadPlus: return "[+]";
            }
            var s = key.ToString().Replace("Arrow", "").Replace("Control", "Ctrl");
            if (s.StartsWith("Left") && s != "Left") s = "Left " + s.Substring(4);
            if (s.StartsWith("Right") && s != "Right") s = "Right " + s.Substring(5);
            return s.ToLowerInvariant();
        }

        public static bool anyKey => held.Count > 0 || buttons[0] || buttons[1] || buttons[2];
        public static bool anyKeyDown => down.Count > 0 || pressed[0] || pressed[1] || pressed[2];
        public static string inputString => typed;
        public static Vector3 mousePosition => new Vector3(mouse.x, Screen.height - mouse.y, 0);
        public static bool GetKey(string name) => held.Contains(Known(name));
        public static bool GetKey(KeyCode key) => held.Contains(Name(key));
        public static bool GetKeyDown(string name) => down.Contains(Known(name));
        public static bool GetKeyDown(KeyCode key) => down.Contains(Name(key));
        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonDown(int button) => pressed[button];
        public static bool GetMouseButtonUp(int button) => released[button];
        public static float GetAxis(string axis)
        {
            switch (axis)
            {
                case "Mouse ScrollWheel": return wheel;
                case "Mouse X": return (mouse.x - lastMouse.x) * 0.1f;
                case "Mouse Y": return (lastMouse.y - mouse.y) * 0.1f;
            }
            throw new ArgumentException("No input axis called '" + axis + "'");
        }
    }

    public static partial class UnityHost
    {
        // Input waiting for the coming frames: queue[0] is applied at the start of the next frame.
        static readonly List<List<Action>> queue = new List<List<Action>>();

        static void Later(int frame, Action action)
        {
            while (queue.Count <= frame) queue.Add(new List<Action>());
            queue[frame].Add(action);
        }

        /// <summary>Presses a key by Unity key name ("space", "left shift", "a", "[", "f1") at the next frame.</summary>
        public static void KeyDown(string name) { Input.Known(name); Later(0, () => Press(name)); }
        /// <summary>Releases a key at the next frame.</summary>
        public static void KeyUp(string name) { Input.Known(name); Later(0, () => { if (Input.held.Remove(name)) Input.up.Add(name); }); }
        /// <summary>Presses a key at the next frame and releases it at the one after.</summary>
        public static void PressKey(string name) { KeyDown(name); Later(1, () => { if (Input.held.Remove(name)) Input.up.Add(name); }); }
        /// <summary>Adds characters to the next frame's Input.inputString.</summary>
        public static void Type(string chars) => Later(0, () => Input.typed += chars);
        /// <summary>Moves the mouse to GUI pixels (origin top left) at the next frame.</summary>
        public static void MouseMove(float x, float y) => Later(0, () =>
        {
            Input.mouse = new Vector2(x, y);
            if (Input.buttons[0] || Input.buttons[1] || Input.buttons[2]) Input.events.Add((EventType.MouseDrag, Input.mouse, 0));
        });
        /// <summary>Presses (down) or releases mouse button 0-2 at the next frame.</summary>
        public static void MouseButton(int button, bool down) => Later(0, () => SetButton(button, down));
        /// <summary>Turns the wheel by notches (forward positive) at the next frame.</summary>
        public static void Scroll(float notches) => Later(0, () =>
        {
            Input.wheel += notches * 0.1f;
            Input.events.Add((EventType.ScrollWheel, Input.mouse, 0));
        });
        /// <summary>Moves to (x, y) in GUI pixels at the next frame, presses the button at the one after and releases it at the third.</summary>
        public static void Click(float x, float y, int button = 0)
        {
            MouseMove(x, y);
            Later(1, () => SetButton(button, true));
            Later(2, () => SetButton(button, false));
        }

        static void Press(string name)
        {
            if (!Input.held.Add(name)) return;
            Input.down.Add(name);
            Input.typed += name == "space" ? " " : name == "backspace" ? "\b" : name == "return" || name == "enter" ? "\n" : name.Length == 1 ? name : "";
            Input.events.Add((EventType.KeyDown, Input.mouse, 0));
        }

        static void SetButton(int button, bool down)
        {
            if (Input.buttons[button] == down) return;
            Input.buttons[button] = down;
            (down ? Input.pressed : Input.released)[button] = true;
            Input.events.Add((down ? EventType.MouseDown : EventType.MouseUp, Input.mouse, button));
        }

        static void ResetDevices()
        {
            queue.Clear();
            Input.held.Clear();
            Array.Clear(Input.buttons, 0, 3);
            Input.mouse = Input.lastMouse = new Vector2(Screen.width / 2, Screen.height / 2);
            EndInput();
            GUI.Reset();
        }

        static void BeginInput()
        {
            Input.lastMouse = Input.mouse;
            if (queue.Count == 0) return;
            var actions = queue[0];
            queue.RemoveAt(0);
            foreach (var action in actions) action();
        }

        static void EndInput()
        {
            Input.down.Clear(); Input.up.Clear(); Input.events.Clear();
            Array.Clear(Input.pressed, 0, 3); Array.Clear(Input.released, 0, 3);
            Input.typed = "";
            Input.wheel = 0;
            Input.lastMouse = Input.mouse;
        }
    }
}
