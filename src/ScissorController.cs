/*
 * Runs two staged tool actions. The first shows scizzorAnim, plays then stops the "back"
 * animation, reveals cut, sends the scissors off screen and activates the next icon. The second
 * carries cut with scizzorAnim, then hides the tray, enables the Plate's PathPlayer and turns on
 * dragging for scizzorAnim. Both destroy "Icon" and hide the indicator.
 */
using UnityEngine;
using System.Collections;

public class ScissorController : MonoBehaviour {

	public GameObject scizzorAnim;
	public GameObject cut;
	void Start () {
	}

	void PlayScissorAnimAndPlaceCut () {
		ProjectManager.PlaySound (SoundName.Drag_Drop);
		scizzorAnim.SetActive (true);
        GameObject.Find("back").GetComponent<StartStopAnimation>().StartAnimation();
        Destroy (GameObject.Find ("Icon"));
		ProjectManager.indicator.SetActive (false);
		StartCoroutine(Wait());
	}
	IEnumerator Wait() {
		yield return new WaitForSeconds (1.5f);
        GameObject.Find("back").GetComponent<StartStopAnimation>().StopAnimation();
        cut.GetComponent<SpriteRenderer> ().enabled = true;
		// Sends the scissors to (5, 3) over three seconds; the next icon activates 3.5 seconds
		// after the action began.
		iTween.MoveTo (scizzorAnim, new Vector2 (5f, 3f), 3f);
		yield return new WaitForSeconds (2f);
		ProjectManager.activateNextIcon.Activate ();
	}

	void PlayHeartAnimAndPutInPlate () {
		ProjectManager.PlaySound (SoundName.Drag_Drop);
		ProjectManager.PlaySound (SoundName.heart_beat);
		ProjectManager.indicator.SetActive (false);
		// Parenting makes cut follow every later move and drag of scizzorAnim.
		cut.transform.SetParent (scizzorAnim.transform);
		scizzorAnim.SetActive (true);
		Destroy(GameObject.Find("Icon"));
		StartCoroutine (WaitScizzor ());
	}
	IEnumerator WaitScizzor () {
		yield return new WaitForSeconds (2f);
		// iTween runs as a component, so removing it stops any tween still moving scizzorAnim
		// before dragging takes over.
		Destroy (scizzorAnim.GetComponent<iTween>());
		ProjectManager.EnableDisableSpriteRenderer (GameObject.Find ("tray"), false);
		GameObject.Find ("Plate").GetComponent<PathPlayer> ().enabled = true;
		scizzorAnim.GetComponent<BoxCollider2D> ().enabled = true;
		scizzorAnim.GetComponent<bottleDraging>().enabled = true;
	}
}
