// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System;

namespace UnityEngine
{
    // Prints to the console.
    public static class Debug
    {
        public static bool developerConsoleVisible { get; set; }
        /// <summary>
        /// Only the editor counts here, while Unity also reports true in a development build.
        /// </summary>
        public static bool isDebugBuild { get { return Application.isEditor; } }

        public static void Log(object message) { Write(message); }
        public static void Log(object message, Object context) { Write(message); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogWarning(object message, Object context) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogError(object message, Object context) { Write("Error: " + message); }
        public static void LogException(Exception exception) { Write("Exception: " + exception); }
        public static void LogException(Exception exception, Object context) { Write("Exception in " + context + ": " + exception); }

        /// <summary>
        /// Nothing is drawn here, unlike Unity, which shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
        public static void Break() { }
        public static void DebugBreak() { }
        public static void ClearDeveloperConsole() { }

        static void Write(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
    }
}
