/*
 * Handles the main-menu dialogs. Start asks the registered ActiveThisInScene to check links and,
 * when RemoveAds is stored as 1, destroys the banner and other ad objects. Pressing Escape in
 * scene 1 disables the listed buttons and shows the rate-us dialog until the player has rated, and
 * the exit dialog after that. Each Show method leaves only one of the three dialogs active, and
 * CloseDialog hides all three and enables the buttons again.
 */
using UnityEngine;

public class DialogHandler : MonoBehaviour {

	public GameObject ExitDialog;
	public GameObject RateUsDialog;
    public GameObject  adFreeDialog;
	public GameObject [] ButtonsToDeactivate;

	// Use this for initialization
	void Start () {
        if (ProjectManager.activeInScene != null)
        {
            // Passing true makes ActiveThisInScene send CheckNow, unless ads have been removed.
            ProjectManager.activeInScene.ActivateThisObject(true);
        }
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().DestroyBanner();

            Destroy(GameObject.Find("ad-free"));
            Destroy(GameObject.Find("Canvas Potrait"));
            Destroy(GameObject.Find("Check Links"));
            // i runs from 1 to 6, so Banner1 through Banner6 are destroyed.
            for (int i = 1; i < 7; i++)
            {
                Destroy(GameObject.Find("Banner" + i));
            }
        }
	}

	// Update is called once per frame
	void Update () {
		// Escape is the Android back key in Unity. It is ignored while AppController.isDialogue is
		// true.
		if (!AppController.isDialogue && Input.GetKeyUp(KeyCode.Escape) && Application.loadedLevel == 1)
        {
			Enable_Disable_Buttons (false);
			if (PlayerPrefs.GetInt ("RateUs") == 0) {
				ShowRateUsDialog();
			} else {
				// The exit dialog is used once RateUs is 1, which GoToPlayStore sets.
				ShowExitDialog ();
			} 
		}
	}
	
	void CloseDialog()
	{
        Debug.Log("CloseDialog");
		Enable_Disable_Buttons (true);
		ExitDialog.SetActive(false);
		RateUsDialog.SetActive (false);
        adFreeDialog.SetActive(false);
	}

	void ExitApplication()
	{
        Application.Quit();
	}

	/// <summary>
	/// This method does not disable the buttons itself; Update does that before calling it.
	/// </summary>
	void ShowExitDialog()
	{
		ExitDialog.SetActive (true);
        adFreeDialog.SetActive(false);
        RateUsDialog.SetActive(false);
	}

	void ShowRateUsDialog()
	{
		Enable_Disable_Buttons (false);
		ExitDialog.SetActive (false);
        adFreeDialog.SetActive(false);
        RateUsDialog.SetActive(true);
	}

    public void ShowAdFreeDialog()
    {
        Enable_Disable_Buttons(false);
        ExitDialog.SetActive(false);
        RateUsDialog.SetActive(false);
        adFreeDialog.SetActive(true);
    }
	void GoToPlayStore()
	{
		// RateUs is set to 1 before the store opens, so Escape never shows the rate-us dialog
		// again.
		if (PlayerPrefs.GetInt ("RateUs") == 0) {
			Debug.LogError("Going To PlayStore");
			PlayerPrefs.SetInt ("RateUs", 1);
			CloseDialog();
			OpenURL();
		}
	}

	void OpenURL()
	{		
        Application.OpenURL(GetLink.myRatingUrl);
	}

	void PlayButton()
	{
		Application.LoadLevel (2);
	}

	public void Enable_Disable_Buttons(bool value)
	{
		foreach (GameObject g in ButtonsToDeactivate) 
		{	
			// A button with a BoxCollider is blocked by disabling the collider; any other entry
			// must carry a UI Button.
			if(g.transform.GetComponent<BoxCollider>() != null)
			{
				g.transform.GetComponent<BoxCollider>().enabled = value;
			}
			else
			{
				g.transform.GetComponent<UnityEngine.UI.Button>().enabled = value;
			}
		}
	}

    public void PrivacyPolicy()
    {
        Application.OpenURL("https://privacy.example/game-privacy-policy/");
    }
}
