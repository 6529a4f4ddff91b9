/*
 * Shows an icon whose picture and link come from PlayerPrefs keys built from an item number. A
 * static counter bumped in each Awake decides, in Start, whether to use the configured number or
 * that number plus 3. A slot whose store link equals this game's own rating link is swapped for
 * slot 7. The picture is downloaded and set as the Image's override sprite, and ImageClicked opens
 * the matching link.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MoreGamesForEnd : MonoBehaviour {

	public int itemNumber;
	/// <summary>
	/// The counter is never reset, so it keeps counting across scene loads, and it is bumped even
	/// when Awake hides the object.
	/// </summary>
	public static int number = 0;
	private int alternateItemNumber;
	private int originalItemNumber;

	Image render;
	bool same;


	WWW www;


	void Awake () 
	{
		if(PlayerPrefs.GetString("CanshowCustomPopup")=="NO" || PlayerPrefs.GetInt("RemoveAds")!=0)
		{
			gameObject.SetActive(false);
		}
		originalItemNumber =  itemNumber;
		alternateItemNumber = itemNumber + 3;
		number++;
	}

	void Start()
	{
		// Start runs after the scene's Awakes, so with two instances number is 2 and each uses its
		// number plus 3; for example, 1 becomes 4.
		if (number % 2 == 0) {
			itemNumber = alternateItemNumber;
		}
		else {
			itemNumber = originalItemNumber;
		}


		render = GetComponent<Image> ();

		ChangeIcon ();
	}
	void Update () 
	{
	
	}

	void ChangeIcon ()
	{
		same = false;
		if(PlayerPrefs.GetString("Dialog"+itemNumber+"BannerStoreUrl") == GetLink.myRatingUrl)
		{
			same = true;
		}

		if(!same)
		{
			StartCoroutine (downloadImg(PlayerPrefs.GetString("Image"+itemNumber+"Url")));
		}
		else
		{
			StartCoroutine (downloadImg(PlayerPrefs.GetString("Image7Url")));
		}
	}

	public void ImageClicked ()
	{
		if(!same)
		{
			Application.OpenURL(PlayerPrefs.GetString("Dialog"+itemNumber+"BannerStoreUrl"));
		}
		else
		{
			Application.OpenURL(PlayerPrefs.GetString("Dialog7BannerStoreUrl"));
		}
	}

	
	IEnumerator downloadImg(string url) 
	{
		// LoadImageIntoTexture resizes this 1x1 texture to the size of the downloaded image.
		Texture2D texture = new Texture2D(1,1);
		WWW www = new WWW(url);

		yield return www;
		// A failed download leaves the icon as it is.
		if (!string.IsNullOrEmpty(www.error))
		{
			yield break;
		}
		www.LoadImageIntoTexture(texture);


		Sprite image = Sprite.Create (texture, new Rect (0f, 0f, texture.width, texture.height), new Vector2 (0.5f, 0.5f));


		render.overrideSprite = image;
	}
}
