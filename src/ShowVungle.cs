/*
 * Persists across scene loads and shows ads. ShowAd sets InitializeVungle.simpleAd and plays a
 * Vungle ad. ShowRewarded plays a Vungle rewarded ad when one is available, and otherwise sends
 * ShowRewardedAd to the WatchVideoHandler object.
 */
using UnityEngine;

public class ShowVungle : MonoBehaviour {
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ShowAd() {
		InitializeVungle.simpleAd = true;
		Vungle.playAd(false, string.Empty, 6);
	}
    
    public void ShowRewarded()
    {
        if (Vungle.isAdvertAvailable())
        {
            //Show Vungle Rewarded Ad
            ShowVungleRewardedAd();
        }
        else
        {
            ShowUnityRewardedAd();
        }

    }

    private void ShowVungleRewardedAd()
    {
        Vungle.playAd(true, "TestTag", 6);
        InitializeVungle.rewardedAd = true;
    }

    private void ShowUnityRewardedAd()
    {
        // GameObject.Find returns only an active object, so WatchVideoHandler must be active in
        // the scene for this call to reach it.
        GameObject.Find("WatchVideoHandler").SendMessage("ShowRewardedAd");
    }
}
