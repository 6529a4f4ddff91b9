/*
 * Alternates the bottom and dialog banner images between slots 1 and 2, reloading them on enable
 * and every 10 seconds from PlayerPrefs URLs chosen by ResolutionType. A click opens the current
 * slot's store URL. When SwapBanners is YES, the fifth change turns the promotion flag off and the
 * tenth turns it on, re-running CheckLink.CheckNow each time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MoreGamesBanner : MonoBehaviour {

		public ResolutionType ResolutionTypeName;
		private int sameNumber;
		private int count;
		/// <summary>
		/// Static, so all instances advance one shared slot.
		/// </summary>
		private	static int currentBanner=0;
		private float timer;
		private float changeIconTimer=10;
		public Image bottomBannerImage,dialogBannerImage;
		bool same;
		WWW www;
		string swapable="NO";

		void Awake () {

		}

		void OnEnable () {
			swapable=PlayerPrefs.GetString("SwapBanners");
			ChangeIcon();
		}


		void Update () {
			timer+=Time.deltaTime;
			if(timer>=changeIconTimer){
				timer=0;
				ChangeIcon();
			}
		}

		void ChangeIcon(){

			if(swapable=="YES"){
				count+=1;
					if(count==5) {
					PlayerPrefs.SetString("CanShowPromotionBanner","NO");
					GameObject.Find("Check Links").GetComponent<CheckLink>().SendMessage("CheckNow");
					}
				if(count==10) {
					PlayerPrefs.SetString("CanShowPromotionBanner","YES");
					count=0;
					GameObject.Find("Check Links").GetComponent<CheckLink>().SendMessage("CheckNow");
				}
			}

			// The slot goes 0, 1, 2, 1, 2, so the first change shows slot 1.
			if(currentBanner<2) {
				currentBanner+=1;
			}else{
				currentBanner=1;
			}

			Links("Banner",2,"StoreUrl");

			switch (ResolutionTypeName) {
			case ResolutionType.Portrait : 
					DownloadImage("PortraitBottomBanner","ImageUrl",bottomBannerImage);
					DownloadImage("PortraitDialgueBanner","ImageUrl",dialogBannerImage);
				break;
			case ResolutionType.LandScape :
					DownloadImage("LandScapeBanner","ImageUrl",bottomBannerImage);
					DownloadImage("LandScapeBanner","ImageUrl",dialogBannerImage);
				break;
			}
		}

		public void Clicked(){
			Application.OpenURL(PlayerPrefs.GetString("Banner"+currentBanner+"StoreUrl"));
		}


		void DownloadImage(string before,string after,Image img){
			string url;

			// A slot whose store URL is GetLink.myRatingUrl is skipped: sameNumber 1 loads
			// PortraitBottomBanner2ImageUrl and sets currentBanner to 2, so Clicked opens slot 2.
			if(sameNumber==1){
				url=before+2+after;
				currentBanner=2;
			}else if(sameNumber==2){
				url=before+1+after;
				currentBanner=1;
			}else {
				url=before+currentBanner+after;
			}

			url=PlayerPrefs.GetString(url);
			StartCoroutine(downloadImg(url,img));
		}

		/// <summary>
		/// Records the last slot from 1 to count whose store URL matches; with no match sameNumber
		/// keeps its prior value, starting at 0.
		/// </summary>
		void Links(string before,int count,string after){
			for (int i=1; i<=count; i++) {
				if(PlayerPrefs.GetString(before+i+after)==GetLink.myRatingUrl){
					sameNumber=i;
				}
			}
		}

		IEnumerator downloadImg(string url ,Image  img)
		{
			Texture2D texture=new Texture2D (1, 1);
			WWW www = new WWW(url);
			yield return www;
			// A failed download leaves the image that is shown.
			if(!string.IsNullOrEmpty(www.error)){
				Destroy(texture);
				yield break;
			}
			www.LoadImageIntoTexture(texture);
			Sprite image=Sprite.Create(texture,new Rect(0.0f, 0.0f, texture.width, texture.height),new Vector2(0.5f,0.5f));
			// The image it replaces is destroyed with its texture, so the rotation keeps no old ones.
			if(img.overrideSprite!=null){
				Destroy(img.overrideSprite.texture);
				Destroy(img.overrideSprite);
			}
			img.overrideSprite=image;
		}
}
