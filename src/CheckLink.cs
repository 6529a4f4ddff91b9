/*
 * One second after start, shows either the promotion banner (one second later, with the AdMob
 * banner destroyed) or an AdMob banner, depending on a PlayerPrefs flag.
 */
using UnityEngine;

public class CheckLink : MonoBehaviour {
	public GameObject moreGames,promotionBanner;
	void Start () {
		Invoke("CheckNow",1f);
	}
	
	void CheckNow () {
		if(PlayerPrefs.GetString("CanShowPromotionBanner")=="YES") {
			GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().DestroyBanner();	
			Invoke("ShowPromotionBanner",1f);
		}else{
			GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().RequestBanner();
			promotionBanner.SetActive(false);
		}
	
		// The more-games object is enabled only in scene index 1; MoreGamesBanner re-runs this
		// method.
		if(PlayerPrefs.GetString("CanshowPromotionIcons")=="YES" && Application.loadedLevel==1) {
			moreGames.SetActive(true);
		}
	}

	void ShowPromotionBanner(){
		promotionBanner.SetActive(true);
	}

	void Update () {

	}
}
