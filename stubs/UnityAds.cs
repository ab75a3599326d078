// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), with no ad network: once initialised
// every placement is ready, and Show reports that the viewer watched to the end, unless a test has set
// another result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; set; }

        /// <summary>What the next ads report; tests set Skipped or Failed.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("ads initialized for " + gameId);
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId)
        {
            Show(placementId, new ShowOptions());
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("ad shown: " + placementId);
            options.resultCallback?.Invoke(result);
        }
    }
}
