/*
 * Loads one dialog banner image from PlayerPrefs URLs keyed by itemNumber and opens the matching
 * store link on click, falling back to slot 7 when the item links to GetLink.myRatingUrl.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DialogueBanners : MonoBehaviour {

		public int itemNumber;
		public Image myBanner;
		/// <summary>
		/// Set in ChangeIcon and read by ImageClicked, so a click opens the store link of the slot
		/// whose image was loaded.
		/// </summary>
		bool same;
		WWW www;

		void Awake () {

		}


		void Start(){
			ChangeIcon();
		}

	
		void Update () {
	
		}

		void ChangeIcon(){
			same=false;
			// With itemNumber 3 the keys are Dialog3BannerStoreUrl and Dialog3BannerImageUrl.
			if(PlayerPrefs.GetString("Dialog"+itemNumber+"BannerStoreUrl")==GetLink.myRatingUrl){
				same=true;
			}

			if(!same){
				StartCoroutine(downloadImg(PlayerPrefs.GetString("Dialog"+itemNumber+"BannerImageUrl")));
			}else{
				StartCoroutine(downloadImg(PlayerPrefs.GetString("Dialog7BannerImageUrl")));
			}
		}
		
		public void ImageClicked(){
			if(!same){
				Application.OpenURL(PlayerPrefs.GetString("Dialog"+itemNumber+"BannerStoreUrl"));
			}else{
				Application.OpenURL(PlayerPrefs.GetString("Dialog7BannerStoreUrl"));
			}
		}

		
		IEnumerator downloadImg(string url )
		{
			Texture2D texture=new Texture2D (1, 1);
			WWW www = new WWW(url);
			yield return www;
			// A failed download leaves the banner as it is.
			if(!string.IsNullOrEmpty(www.error)){
				yield break;
			}
			www.LoadImageIntoTexture(texture);
			Sprite image=Sprite.Create(texture,new Rect(0.0f, 0.0f, texture.width, texture.height),new Vector2(0.5f,0.5f));
			myBanner.overrideSprite=image;
		}
}
