/*
 * Starts the Vungle ad SDK on an object kept across scene loads, and listens to its ad events
 * while enabled. When an ad is fully watched and rewardedAd is set, the object named by the
 * ObjectToFind preference receives VideoWatched.
 */
using UnityEngine;

public class InitializeVungle : MonoBehaviour {

	public static bool simpleAd;
	public static bool rewardedAd;
	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad (gameObject);
		Vungle.init ("YOUR_VUNGLE_ANDROID_APP_ID", "iosKey", "vungleTest");
	}
	
	void OnEnable()
	{
		Vungle.onAdStartedEvent += onAdStartedEvent;
		Vungle.onAdFinishedEvent += onAdFinishedEvent;
		Vungle.adPlayableEvent += adPlayableEvent;
	}
	
	
	void OnDisable()
	{
		Vungle.onAdStartedEvent -= onAdStartedEvent;
		Vungle.onAdFinishedEvent -= onAdFinishedEvent;
		Vungle.adPlayableEvent -= adPlayableEvent;
	}
	
	void onAdStartedEvent()
	{
		Debug.Log( "onAdStartedEvent" );
	}
	
	
	void onAdFinishedEvent( AdFinishedEventArgs arg )
	{
		if (arg.IsCompletedView) 
		{
			if(rewardedAd)
			{
				Debug.Log("It was a rewarded Ad");
				GameObject.Find(PlayerPrefs.GetString("ObjectToFind")).SendMessage("VideoWatched");
			}
			
			if(simpleAd)
			{
				Debug.Log("It was a simple Ad");
			}
		}
		// Both flags clear after every finished ad, whether it was completed or not, so each flag
		// covers a single ad.
		simpleAd = false;
		rewardedAd = false;
		Debug.Log( "onAdFinishedEvent. watched: " + arg.TimeWatched + ", length: " +  arg.TotalDuration + ", isCompletedView: " + arg.IsCompletedView );
	}
	
	
	void adPlayableEvent( bool playable )
	{
		Debug.Log( "adPlayableEvent: " + playable );
	}
	// Update is called once per frame
	void Update () 
	{
		
	}
}
