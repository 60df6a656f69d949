// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_Names = new string[32];

        static LayerMask() { Reset(); }

        public static int NameToLayer(string layerName) { return Array.IndexOf(s_Names, layerName); }
        // Stand-in extra: the host names the project's layers.
        public static void SetLayerName(int layer, string layerName) { s_Names[layer] = layerName; }

        internal static void Reset()
        {
            Array.Clear(s_Names, 0, s_Names.Length);
            s_Names[0] = "Default"; s_Names[1] = "TransparentFX"; s_Names[2] = "Ignore Raycast"; s_Names[4] = "Water"; s_Names[5] = "UI";
        }
    }
}
