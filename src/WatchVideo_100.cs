/*
 * Counts down 100 rewarded videos toward ad removal. The count is kept in PlayerPrefs as
 * VideoCount and set to 100 the first time forOnce is unset. Each VideoWatched lowers it by one
 * and updates the label. At 0 the object hides itself and stores RemoveAds as 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchVideo_100 : MonoBehaviour {

	public Text text;

	int count = 100;

	void Awake()
	{
		if (PlayerPrefs.GetInt ("forOnce") == 0) {
			Reset ();
			PlayerPrefs.SetInt ("forOnce", 1);
		}

		count = PlayerPrefs.GetInt ("VideoCount");

		if (PlayerPrefs.GetInt ("VideoCount") != 0) {
			// At 0 the label keeps whatever text it already has.
			text.text = string.Empty + PlayerPrefs.GetInt ("VideoCount");
		}
	}

	void Reset()
	{
		PlayerPrefs.SetInt ("VideoCount", 100);
	}
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt ("VideoCount") == 0) {
			gameObject.SetActive (false);
			PlayerPrefs.SetInt ("RemoveAds", 1);
		}
	}

	public void WatchVideoCaller()
	{
		if (GameObject.Find("WatchVideoHandler").activeInHierarchy)
		{
			Debug.LogError ("WatchVideoCaller");
			PlayerPrefs.SetString ("ObjectToFind", gameObject.name);
			GameObject.Find("WatchVideoHandler").GetComponent<WatchVieo>().SendMessage("ShowRewardedAd");
		}
	}

	public void VideoWatched()
	{
		// For example, a count of 100 becomes 99, which is shown and then saved.
		text.text = string.Empty + (count -= 1);
		PlayerPrefs.SetInt ("VideoCount", count);
	}
}
