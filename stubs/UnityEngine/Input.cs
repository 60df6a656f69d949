// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, P = 112
    }

    // Keys are pressed by the host; EngineLoop.Step moves them on a frame. No mouse button is ever down.
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_ToPress = new HashSet<KeyCode>(), s_ToRelease = new HashSet<KeyCode>();

        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetMouseButton(int button) { return false; }

        // Stand-in extra: a press is down in the next frame and up in the frame after.
        public static void PressKey(KeyCode key) { s_ToPress.Add(key); }

        internal static void NextFrame()
        {
            s_Up.Clear();
            foreach (KeyCode key in s_ToRelease) s_Up.Add(key);
            s_ToRelease.Clear();
            foreach (KeyCode key in s_ToPress) s_ToRelease.Add(key);
            s_ToPress.Clear();
        }

        internal static void Reset()
        {
            s_Up.Clear(); s_ToPress.Clear(); s_ToRelease.Clear();
        }
    }
}
