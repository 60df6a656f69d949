// Plain stand-in for the Unity ad service (UnityEngine.Advertisements): only what this project calls.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    // No ads are shown: Show reports a watched ad (Finished) through the callback at once.
    public static class Advertisement
    {
        // The stand-in always has an ad ready.
        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
