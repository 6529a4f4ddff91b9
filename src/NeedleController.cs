/*
 * Runs a tap-driven pump sequence on this object. One second after Start, a bobbing indicator
 * appears. Three first taps step the pump sprite and move the two fat objects. AutoOffPump then
 * rewinds the pump, slides the object out and back, shows MeshSmall and makes the object's
 * tk2dButton send OnSecondTap. The second tap swaps in MeshLarge, moves the object away and ends
 * with sound, particles and a load of SceneSelection. pumpIndex is the state shared between
 * OnFirstTap and AutoOffPump.
 */
using UnityEngine;
using System.Collections;

public class NeedleController : MonoBehaviour {

	public Sprite[] pumpSprites;
	public GameObject pump;
	int pumpIndex;
	public Vector2[] leftFatPositions,rightFatPositions;
	public GameObject leftFat,rightFat;
	public Vector2 inBg,outBg;

	// Use this for initialization
	void Start () {
		StartCoroutine (StartIndication ());
	}
	/// <summary>
	/// Waits one second, then loops the indicator between its position and y 0.8 in ping-pong, each
	/// leg lasting half a second.
	/// </summary>
	IEnumerator StartIndication(){
		yield return new WaitForSeconds (1.0f);
		ProjectManager.indicator.SetActive (true);
		iTween.MoveTo (ProjectManager.indicator.gameObject, iTween.Hash ("y", .8f,"time", .5f,"loopType",iTween.LoopType.pingPong));
	}
	void OnFirstTap(){
		// Taps after the third do nothing until AutoOffPump starts rewinding the pump, so
		// pumpSprites and both fat position arrays need at least three entries.
		if (pumpIndex < 3) {
			pump.GetComponent<SpriteRenderer> ().sprite = pumpSprites [pumpIndex];
			leftFat.transform.position = leftFatPositions[pumpIndex];
			rightFat.transform.position = rightFatPositions[pumpIndex];
			pumpIndex++;
			// Only the third tap reaches this, so the rewind starts once and the indicator is
			// hidden until AutoOffPump shows it again.
			if (pumpIndex == 3) {
				StartCoroutine (AutoOffPump ());
				ProjectManager.indicator.SetActive (false);
			}
		}
			
	}
	/// <summary>
	/// Entered with pumpIndex at 3, so the three steps rewind through sprites 2, 1 and 0, leaving
	/// pumpIndex at 0.
	/// </summary>
	IEnumerator AutoOffPump(){
		yield return new WaitForSeconds (0.5f);
		if (pumpIndex > 0 && pumpIndex <= 3) {
			pump.GetComponent<SpriteRenderer> ().sprite = pumpSprites [--pumpIndex];
		}
		yield return new WaitForSeconds (0.2f);
		if (pumpIndex > 0 && pumpIndex <= 3) {
			pump.GetComponent<SpriteRenderer> ().sprite = pumpSprites [--pumpIndex];
		}
		yield return new WaitForSeconds (0.2f);
		if (pumpIndex > 0 && pumpIndex <= 3) {
			pump.GetComponent<SpriteRenderer> ().sprite = pumpSprites [--pumpIndex];
		}
		yield return new WaitForSeconds (0.2f);
		iTween.MoveTo (gameObject, outBg,1.0f);
		yield return new WaitForSeconds (0.2f);
		// Taps through this button now reach OnSecondTap instead of OnFirstTap.
		gameObject.GetComponent<tk2dButton> ().messageName = "OnSecondTap";
		ProjectManager.EnableDisableSpriteRenderer(GameObject.Find ("MeshSmall"), true);
		iTween.MoveTo (gameObject, inBg, 1.0f);
		// Shows the third pump sprite again while pumpIndex stays at 0 from the rewind.
		pump.GetComponent<SpriteRenderer>().sprite = pumpSprites [2];
		yield return new WaitForSeconds (0.5f);
		ProjectManager.indicator.SetActive (true);

	}
	void OnSecondTap(){
		ProjectManager.indicator.SetActive (false);
		// Disabling the button keeps the closing sequence from starting a second time.
		gameObject.GetComponent<tk2dButton> ().enabled = false;
		ProjectManager.EnableDisableSpriteRenderer (GameObject.Find ("MeshSmall"), false);
		ProjectManager.EnableDisableSpriteRenderer(GameObject.Find ("MeshLarge"), true);
		pump.GetComponent<SpriteRenderer>().sprite = null;
		// The move to outBg waits one second and then takes five seconds.
		iTween.MoveTo (gameObject, iTween.Hash("x", outBg.x, "y", outBg.y, "delay", 1, "time" ,5));
		StartCoroutine (WaitAndLoadScenePlayCompletionParticle (3.0f, "SceneSelection"));
	}
	/// <summary>
	/// Plays the achievement sound and ending particles, then loads nameOfScene after a fixed
	/// one-second pause.
	/// </summary>
	IEnumerator WaitAndLoadScenePlayCompletionParticle (float waitTime, string nameOfScene) {
		ProjectManager.PlaySound (SoundName.acheivement);
		ProjectManager.playparticles (Particle_name.Ending_celebrations);
		yield return new WaitForSeconds (1f);
		SceneLoader.LoadScene (nameOfScene);
	}
}
