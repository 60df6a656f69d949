// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308
    }

    // Keys and mouse buttons are set by the host; EngineLoop.Step moves them on a frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_ToPress = new HashSet<KeyCode>(), s_ToRelease = new HashSet<KeyCode>();
        static readonly HashSet<int> s_Mouse = new HashSet<int>();

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetMouseButton(int button) { return s_Mouse.Contains(button); }

        // Stand-in extras: a press is down (and held) in the next frame and up in the frame after.
        public static void PressKey(KeyCode key) { s_ToPress.Add(key); }
        public static void SetMouseButton(int button, bool down) { if (down) s_Mouse.Add(button); else s_Mouse.Remove(button); }

        internal static void NextFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            foreach (KeyCode key in s_ToRelease) { s_Held.Remove(key); s_Up.Add(key); }
            s_ToRelease.Clear();
            foreach (KeyCode key in s_ToPress) { s_Held.Add(key); s_Down.Add(key); s_ToRelease.Add(key); }
            s_ToPress.Clear();
        }

        internal static void Reset()
        {
            s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_ToPress.Clear(); s_ToRelease.Clear(); s_Mouse.Clear();
        }
    }
}
