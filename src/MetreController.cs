/*
 * Handles wire cuts. Each OnBlue, OnOrange, OnOrange2 or OnYellow call removes one wire and its
 * cut marker, reveals the indexed replacement sprite and schedules CheckDummyWires 2 s later.
 * Outside the HeartReplace scene, that check switches to the second screen once DummyWires has no
 * children; inside it, the check only makes the wires clickable again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MetreController : MonoBehaviour {
	
	public GameObject sceondScreen, firstScreen;

	/// <summary>
	/// Keeps the screen switch to a single run, even though every cut schedules its own check.
	/// </summary>
	bool played = false;

	// Use this for initialization
	void Start () 
	{
	}

	void OnBlue (int index)
	{
		Destroy(GameObject.Find("blue"));
		Destroy(GameObject.Find("Cut_1"));
		GameObject.Find ("blue_" + index).GetComponent<SpriteRenderer> ().enabled = true;
		Invoke ("CheckDummyWires", 2f);
	}

	void OnOrange (int index)
	{
		Destroy(GameObject.Find("orange"));
		Destroy(GameObject.Find("Cut_2"));
		GameObject.Find ("orange_" + index).GetComponent<SpriteRenderer> ().enabled = true;
		Invoke ("CheckDummyWires", 2f);
	}

	void OnOrange2 (int index)
	{
		Destroy(GameObject.Find("orange2"));
		Destroy(GameObject.Find("Cut_3"));
		GameObject.Find ("orange2_" + index).GetComponent<SpriteRenderer> ().enabled = true;
		Invoke ("CheckDummyWires", 2f);
	}

	void OnYellow (int index)
	{
		Destroy(GameObject.Find("yellow"));
		Destroy(GameObject.Find("Cut_4"));
		GameObject.Find ("yellow_" + index).GetComponent<SpriteRenderer> ().enabled = true;
		Invoke ("CheckDummyWires", 2f);
	}

	

	void CheckDummyWires ()
	{
		if (SceneManager.GetActiveScene ().name != "HeartReplace") 
		{
			if (!played && GameObject.Find ("DummyWires").transform.childCount == 0) 
			{
				played = true;
				Camera.main.transform.position = new Vector3 (15f, 0f, -10f);
				sceondScreen.SetActive (true);
				firstScreen.SetActive (false);
			}
		} 
		else 
		{
			ProjectManager.wiresClickable = true;
		}
	}
}
