/*
 * Slides the main banner down 500 units over one second, then opens the ad dialog and disables the
 * DialogController buttons. Hiding shrinks the dialog to zero over half a second, re-enables the
 * buttons, slides the banner back up and shows a banner. Callers use the Helper methods, which
 * start the coroutines; showing also destroys the AdMob banner at once.
 */
using UnityEngine;
using System.Collections;

public class AdDialogHandler : MonoBehaviour {
			public GameObject mainBanner;
			public GameObject adDialog;
			void Start(){
			
			}

			void DestroyBanner(){
				GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().DestroyBanner();	
		}

		void ShowBanner(){
			// A "YES" flag shows the in-game promotion banner; any other value, or a missing key,
			// requests an AdMob banner instead.
			if(PlayerPrefs.GetString("CanShowPromotionBanner")=="YES") {
				mainBanner.SetActive(true);
			}else{
				GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().RequestBanner();	
			}
		}


	public	IEnumerator	ShowAdDialog(){
			
			iTween.MoveTo(mainBanner,iTween.Hash("y",mainBanner.transform.position.y-500f,"time",1));

			yield return new WaitForSeconds(1f);
			
			adDialog.SetActive(true);
			
			GameObject.Find("DialogController").GetComponent<DialogHandler>().SendMessage("Enable_Disable_Buttons",false);
		}


		public void ShowAdDialogHelper(){
			
			StartCoroutine(ShowAdDialog());
			DestroyBanner();	
		}

	public	IEnumerator	HideAdDialog(){
			
			// The size is put back once the dialog is off, so the next ShowAdDialog shows it whole.
			Vector3 size = adDialog.transform.localScale;
			iTween.ScaleTo(adDialog,iTween.Hash("x",0,"y",0,"time",.5,"easetype",iTween.EaseType.linear,"delay",0,"looptype",iTween.LoopType.none));
			yield return new WaitForSeconds(.5f);
			adDialog.SetActive(false);
			adDialog.transform.localScale = size;
			
			GameObject.Find("DialogController").GetComponent<DialogHandler>().SendMessage("Enable_Disable_Buttons",true);
			
			iTween.MoveTo(mainBanner,iTween.Hash("y",mainBanner.transform.position.y+500f,"time",1));
			ShowBanner();	
		
		}

		public void HideAdDialogHelper(){
			
			StartCoroutine(HideAdDialog());
			
		}
}
