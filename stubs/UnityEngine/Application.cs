// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public static class Application
    {
        static string s_DataPath, s_PersistentDataPath;

        // "Assets" under the working folder, read on each get unless set.
        public static string dataPath
        {
            get { return s_DataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets"); }
            set { s_DataPath = value; }
        }
        // Exists once read, as Unity's does.
        public static string persistentDataPath
        {
            get { string path = s_PersistentDataPath ?? Path.Combine(dataPath, "User/persistent"); Directory.CreateDirectory(path); return path; }
            set { s_PersistentDataPath = value; }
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
            s_DataPath = s_PersistentDataPath = null;
            isEditor = false;
            platform = RuntimePlatform.LinuxPlayer;
            absoluteURL = "";
            lastOpenedURL = null;
        }
    }
}
