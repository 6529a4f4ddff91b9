/*
 * Reacts to the tray heart touching this object by showing lHeart, removing the tray heart and
 * sliding LastPlate away. A second later it activates the next icon and removes HeartRepair.
 */
using UnityEngine;
using System.Collections;

public class LastHeart : MonoBehaviour {

	public GameObject lHeart;
	public GameObject HeartRepair;
	
	void Start () {
	
	}
	
	void OnCollisionEnter2D (Collision2D col)
	{
		// The sound plays for any collision, not only the tray heart.
		ProjectManager.PlaySound (SoundName.Drag_Drop, false, 0);
		if (col.gameObject.name == "Lasttray heart") 
		{
			lHeart.SetActive (true);
			Destroy (GameObject.Find ("Lasttray heart"));
			iTween.MoveTo (GameObject.Find ("LastPlate"), new Vector2 (-10.99068f, -3.39f), 1f);
			StartCoroutine(ActivateClosing());
		}
	}

	IEnumerator ActivateClosing ()
	{
		yield return new WaitForSeconds (1f);

		ProjectManager.activateNextIcon.Activate ();
		if(HeartRepair!=null)
		{
			Destroy (HeartRepair);
		}
	}

}
