/*
 * Shows the tray heart, removes the cut animation and slides this object away, then activates the
 * next icon.
 */
using UnityEngine;

public class HeartBack : MonoBehaviour {
	
	void NextIcon ()
	{
		ProjectManager.activateNextIcon.Activate ();
	}

	void MovePlateActivateHeartDestroyHeartCutAnim ()
	{
		GameObject.Find ("tray heart").GetComponent<SpriteRenderer> ().enabled = true;
		Destroy(GameObject.Find("HeartCutAnim"));
		iTween.MoveTo (gameObject, new Vector2 (-11f, -3.39f), 2f);
		
		// Waits out the 2 s slide first.
		Invoke ("NextIcon", 2f);


	}


}
