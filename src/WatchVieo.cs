using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// On the object named "WatchVideoHandler": shows a Unity Ads rewarded video and, once it finished,
/// sends "VideoWatched" to the object named in PlayerPrefs "ObjectToFind".
/// </summary>
public class WatchVieo : MonoBehaviour {

    public void ShowRewardedAd()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            GameObject.Find(PlayerPrefs.GetString("ObjectToFind")).SendMessage("VideoWatched");
        }
    }
}
