/*
 * Takes the place of UnityEngine.Debug for code in the global namespace, since this type is found
 * before the one from the using directive. The logging calls reach Unity's console only while
 * Game.platform.enableLogging is true. The remaining members pass straight through to Unity.
 */
using UnityEngine;

public class Debug {
    /// <summary>
    /// Read on every call, so changing the platform flag switches logging at runtime.
    /// </summary>
    private static bool enableLogging {
        get {
            return Game.platform.enableLogging;
        }
    }

    /// <summary>
    /// Its empty result leaves messages unchanged; each logging call prepends it.
    /// </summary>
    private static string getTimestamp() {
        return string.Empty;
    }

    public static void Log(object obj, UnityEngine.Object context = null) {
        if (!enableLogging) {
            return;
        }

        // Unity's overload with a context links the console entry to that object; without one, the
        // plain overload is used.
        if (context == null) {
            UnityEngine.Debug.Log(getTimestamp() + obj);
        }
        else {
            UnityEngine.Debug.Log(getTimestamp() + obj, context);
        }
    }

    public static void LogError(object obj, UnityEngine.Object context = null) {
        if (!enableLogging) {
            return;
        }

        if (context == null) {
            UnityEngine.Debug.LogError(getTimestamp() + obj);
        }
        else {
            UnityEngine.Debug.LogError(getTimestamp() + obj, context);
        }
    }

    public static void LogWarning(object obj, UnityEngine.Object context = null) {
        if (!enableLogging) {
            return;
        }

        if (context == null) {
            UnityEngine.Debug.LogWarning(getTimestamp() + obj);
        }
        else {
            UnityEngine.Debug.LogWarning(getTimestamp() + obj, context);
        }
    }

    /// <summary>
    /// Passes context even when it is null, unlike the other logging calls.
    /// </summary>
    public static void LogException(System.Exception exception, UnityEngine.Object context = null) {
        if (!enableLogging) {
            return;
        }

        UnityEngine.Debug.LogException(exception, context);
    }

    public static bool developerConsoleVisible {
        get {
            return UnityEngine.Debug.developerConsoleVisible;
        }
        set {
            UnityEngine.Debug.developerConsoleVisible = value;
        }
    }

    public static bool isDebugBuild {
        get {
            return UnityEngine.Debug.isDebugBuild;
        }
    }

    public static void DrawLine(Vector3 start, Vector3 end, Color? color = null, float duration = 0.0f, bool depthTest = true) {
        // Color is a struct and cannot be a constant default, so the parameter is nullable and
        // null means white; drawing is not gated by enableLogging.
        Color theColor = color.HasValue ? color.Value : Color.white;
        UnityEngine.Debug.DrawLine(start, end, theColor, duration, depthTest);
    }

    public static void DrawRay(Vector3 start, Vector3 dir, Color? color = null, float duration = 0.0f, bool depthTest = true) {
        Color theColor = color.HasValue ? color.Value : Color.white;
        UnityEngine.Debug.DrawRay(start, dir, theColor, duration, depthTest);
    }

    public static void Break() {
        UnityEngine.Debug.Break();
    }

    public static void DebugBreak() {
        UnityEngine.Debug.DebugBreak();
    }

    public static void ClearDeveloperConsole() {
        UnityEngine.Debug.ClearDeveloperConsole();
    }
}
