// Stand-in for the Vungle ads SDK. No ad network is reached: once initialised it always has an ad,
// and playAd plays it on an object of its own (kept across loads), raising the started event on the
// next frame and the finished event, as a complete view, one second later.
using System;
using System.Collections;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs
{
    public bool IsCompletedView { get; set; }
    public double TimeWatched { get; set; }
    public double TotalDuration { get; set; }
}

public static class Vungle
{
    static VunglePlayer player;

    public static event Action onAdStartedEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<bool> adPlayableEvent;

    public static void init(string androidAppId, string iosAppId, string windowsAppId)
    {
        if (player == null)
        {
            player = new GameObject("Vungle").AddComponent<VunglePlayer>();
            UnityEngine.Object.DontDestroyOnLoad(player.gameObject);
        }
        adPlayableEvent?.Invoke(true);
    }

    public static bool isAdvertAvailable()
    {
        return player != null && !player.playing;
    }

    public static void playAd(bool incentivized, string user, int orientation)
    {
        if (isAdvertAvailable())
        {
            player.playing = true;
            player.StartCoroutine(Play());
        }
    }

    static IEnumerator Play()
    {
        yield return null;
        UnityHost.Trace?.Invoke("Vungle ad plays");
        onAdStartedEvent?.Invoke();
        yield return new WaitForSeconds(1);
        player.playing = false;
        onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { IsCompletedView = true, TimeWatched = 1, TotalDuration = 1 });
    }

    class VunglePlayer : MonoBehaviour
    {
        public bool playing;
    }
}
