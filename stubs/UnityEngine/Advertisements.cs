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
        // Settable in the stand-in, so that a host or test can run without the ad service.
        public static bool isSupported { get; set; } = true;
        public static bool isInitialized { get; set; } = true;

        public static bool IsReady() { return isInitialized; }
        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show() { Show(null, null); }

        public static void Show(string placementId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
