/*
 * Unlocks scene buttons on load and handles the level menu's actions. Awake enables the collider
 * of Scene_2 through Scene_(N+1), where N is the saved NumberOfUnlockScenes, or Scene_2 through
 * Scene_8 when RemoveAds is non-zero. For each button it points the tk2dButton at MoveToSceneFunc
 * and destroys the button's second child. ShowDialog and HideDialog toggle the previous-level
 * dialog and turn every scene, home and sound button collider off or on together.
 */
using UnityEngine;

public class MoveToScene : MonoBehaviour {

	public GameObject dialogPreviousLevel;
	// Use this for initialization
	void Awake () 
	{
		Debug.Log("NumberOfUnlockScenes Are : "+ PlayerPrefs.GetInt("NumberOfUnlockScenes"));
		if(PlayerPrefs.GetInt("RemoveAds")==0)
		{
			// With N = 3 this unlocks Scene_2, Scene_3 and Scene_4; Scene_1 is not touched here.
			for (int i=1;i<=PlayerPrefs.GetInt("NumberOfUnlockScenes");i++)
			{
				Debug.Log("Searching Scene Number : "+  "Scene_" + (i+1));
				GameObject.Find("Scene_" + (i+1)).transform.GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("Scene_" + (i+1)).transform.GetComponent<tk2dButton> ().messageName = "MoveToSceneFunc";
				if(GameObject.Find("Scene_" + (i+1)).transform.GetChild(1).transform.gameObject!=null)
				{
					Destroy(GameObject.Find("Scene_" + (i+1)).transform.GetChild(1).transform.gameObject);
				}
			}
		}
		else
		{
			for (int i=1;i<=7;i++)
			{
				GameObject.Find("Scene_" + (i+1)).transform.GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("Scene_" + (i+1)).transform.GetComponent<tk2dButton> ().messageName = "MoveToSceneFunc";
				if(GameObject.Find("Scene_" + (i+1)).transform.GetChild(1).transform.gameObject!=null)
				{
					Destroy(GameObject.Find("Scene_" + (i+1)).transform.GetChild(1).transform.gameObject);
				}
			}
		}
	}
	
	void MoveToSceneFunc (int sceneNumber)
	{
		Application.LoadLevel (sceneNumber);
	}

	void GoToMainMenu ()
	{
		Application.LoadLevel (1);
	}

	void ShowDialog ()
	{
		dialogPreviousLevel.SetActive (true);

		EnableDisableBackButtons (false);
	}

	void HideDialog ()
	{
		dialogPreviousLevel.SetActive (false);
		EnableDisableBackButtons (true);
	}

	void EnableDisableBackButtons (bool value)
	{
		
		// The loop covers Scene_1 to Scene_8, so the open dialog blocks every scene button.
		for(int i=1; i<=8; i++)
		{
			GameObject.Find ("Scene_" + i).transform.GetComponent<BoxCollider> ().enabled = value;
		}
		GameObject.Find ("home-button").transform.GetComponent<BoxCollider> ().enabled = value;
		GameObject.Find ("sound-button").transform.GetComponent<BoxCollider> ().enabled = value;
		
		
	}
	
}
