/*
 * Starts a purchase by finding the OpenIAB object and calling PurchaseCall on its InAppBtn, after
 * a log call.
 */
using UnityEngine;

public class IAPCaller : MonoBehaviour {

	GoogleAnalyticsV4 obj;
	// Use this for initialization
	void Start () {

	}
	
	public void CallUnityIAP ()
	{
		OnClickedShowLog();
		Debug.LogError ("UIAPCaller");
	  GameObject.Find("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall("thispremium_pack");
	}

	public void OnClickedShowLog() {
	}

}
