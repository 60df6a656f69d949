// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        internal TextAsset(string name, byte[] bytes, string text) { m_Name = name; m_Bytes = bytes; this.text = text; }

        public string text { get; private set; }
        public byte[] bytes { get { return m_Bytes; } }
    }

    // Engine assets are handed in by the host (Add); text assets are read from the project's
    // Resources folder (.json, .bytes or .txt).
    public static class Resources
    {
        static readonly List<KeyValuePair<string, Object>> s_Assets = new List<KeyValuePair<string, Object>>();
        /// <summary>
        /// Only these three extensions are read, whereas Unity also makes text assets from files
        /// such as .xml, .csv or .html.
        /// </summary>
        static readonly string[] s_Extensions = { ".json", ".bytes", ".txt" };

        static string Folder { get { return Application.dataPath + "/Project Assets/Resources/"; } }

        // Stand-in extra: registers an asset; a GameObject leaves the scene and becomes a prefab.
        public static void Add(string path, Object asset)
        {
            s_Assets.Add(new KeyValuePair<string, Object>(path, asset));
            GameObject go = asset as GameObject;
            if ((object)go == null) return;
            bool was = go.activeInHierarchy;
            go.m_Asset = true;
            EngineLoop.ActivationChanged(go, was);
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            var found = s_Assets.FindLast(a => a.Key == path && systemTypeInstance.IsInstanceOfType(a.Value));
            if ((object)found.Value != null) return found.Value;
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            foreach (string extension in s_Extensions)
                if (File.Exists(Folder + path + extension)) return ReadText(Folder + path + extension);
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string prefix = path.TrimEnd('/') + "/";
            var found = new List<T>();
            foreach (var a in s_Assets) if (a.Key.StartsWith(prefix) && a.Value is T && !found.Contains((T)a.Value)) found.Add((T)a.Value);
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(Folder + prefix))
            {
                string[] files = Directory.GetFiles(Folder + prefix, "*", SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                    if (Array.IndexOf(s_Extensions, Path.GetExtension(file)) >= 0) found.Add((T)(Object)ReadText(file));
            }
            return found.ToArray();
        }

        /// <summary>
        /// Does nothing here, while Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        static TextAsset ReadText(string file)
        {
            return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file), File.ReadAllText(file));
        }

        internal static void Clear() { s_Assets.Clear(); }
    }
}
