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
        public static bool anyKey => false;
        public static bool anyKeyDown => false;
        public static string inputString => "";
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetKey(string name) => false;
        public static bool GetKey(KeyCode key) => false;
        public static bool GetKeyDown(string name) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static float GetAxis(string axis) => 0;
    }

    public static partial class UnityHost
    {
        static void ResetDevices() { }
        static void BeginInput() { }
        static void EndInput() { }
    }
}
