// Stand-in for the engine's ads service (UnityEngine.Advertisements), not rebuilt: every placement is
// ready, an ad shown is printed, and a video shown with ShowOptions reports Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId) { Show(placementId, null); }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[ad] video " + placementId + " shown");
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }

        public static class Banner
        {
            public static void Show(string placementId) { Debug.Log("[ad] banner " + placementId + " shown"); }
            public static void Hide() { Debug.Log("[ad] banner hidden"); }
        }
    }
}
