// Stand-in for the Unity Ads SDK. No ad network is reached: Show reports a finished video at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions options)
        {
            UnityHost.Trace?.Invoke("Unity Ads video " + placementId + " plays");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
