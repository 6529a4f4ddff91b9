/*
 * Shows the item and plate that match the saved AsfKey: circle, heart and star select index 0, 1
 * and 2. All items are hidden first, but plates are not; any other key leaves every item hidden.
 */
using UnityEngine;

public class WhichItem : MonoBehaviour {

	public GameObject[] items;
	public GameObject[] plates;
	// Use this for initialization
	void Start () {
		ActivateItem ();
	}
	
	private void ActivateItem ()
	{
		foreach(GameObject g in items)
		{
			g.SetActive(false);
		}

		switch(PlayerPrefs.GetString("AsfKey"))
		{
		case "circle":
			{
				items[0].SetActive(true);
				plates[0].SetActive(true);
			}
			break;
		case "heart":
			{
				items[1].SetActive(true);
				plates[1].SetActive(true);
			}
			break;
		case "star":
			{
				items[2].SetActive(true);
				plates[2].SetActive(true);
			}
			break;

		}
	}
}
