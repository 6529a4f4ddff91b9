// Stand-in for the AdMob banner script (the Google Mobile Ads plugin's demo script that the scenes
// carry on the "AdMob" object). No ad network is reached: it only keeps whether a banner is shown.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public bool bannerShown { get; private set; }

    public void RequestBanner()
    {
        bannerShown = true;
        UnityHost.Trace?.Invoke("AdMob banner requested");
    }

    public void DestroyBanner()
    {
        if (bannerShown)
        {
            UnityHost.Trace?.Invoke("AdMob banner destroyed");
        }
        bannerShown = false;
    }
}
