// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17
    }

    public static class Application
    {
        // "Assets" under the working folder, read on each get.
        public static string dataPath
        {
            get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); }
        }
        // Exists once read, as Unity's does.
        public static string persistentDataPath
        {
            get { string path = Path.Combine(dataPath, "User/persistent"); Directory.CreateDirectory(path); return path; }
        }
        public static bool isEditor { get; set; }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string absoluteURL { get; set; } = "";
        // Stand-in extra: the last URL given to OpenURL.
        public static string lastOpenedURL { get; private set; }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("Application.OpenURL: " + url);
        }

        internal static void Reset()
        {
            isEditor = false;
            platform = RuntimePlatform.LinuxPlayer;
            absoluteURL = "";
            lastOpenedURL = null;
        }
    }
}
