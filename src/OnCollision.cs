/*
 * Handles two drop events, one for a bottle and one for cotton. Each sets a lips state, plays
 * sounds and a completion particle at a fixed point, and places scene icons at positions chosen by
 * ProjectManager.characterIndex. After a delay it activates the next icon. Start shifts this
 * object 0.3 units right for any character other than index 1, in line with the per-character icon
 * offsets below.
 */
using UnityEngine;
using System.Collections;

public class OnCollision : MonoBehaviour {
	void Start () {
		if (ProjectManager.characterIndex != 1) {
			gameObject.transform.position = new Vector2(gameObject.transform.position.x + 0.3f, gameObject.transform.position.y);
		}
	}
	#region bottle

	void Collided ()
	{
		ProjectManager.changeLips.OnLips (1);
		ProjectManager.PlaySound (SoundName.Drag_Drop);
		ProjectManager.PlaySound (SoundName.ouch_it_hurts);

		ProjectManager.play_at_pos (Particle_name.Task_Complition, new Vector2 (2.45f, -0.67f));

		if (ProjectManager.characterIndex == 1) {
			GameObject.Find("Angina_Icon").transform.position = new Vector2(1.84f, -4.79f);
		} else {
			GameObject.Find("Angina_Icon").transform.position = new Vector2(2.13f, -4.79f);
		}
		StartCoroutine (WaitAndLoadNextScene (0.3f));
	}
	/// <summary>
	/// Waits waitFor seconds, then hands control to ProjectManager.activateNextIcon.
	/// </summary>
	IEnumerator WaitAndLoadNextScene (float waitFor) {
		yield return new WaitForSeconds (waitFor);
		ProjectManager.activateNextIcon.Activate ();
	}

	#endregion

	#region cotton

	void CottonCollided ()
	{
		ProjectManager.changeLips.OnLips (2);
		ProjectManager.PlaySound (SoundName.Drag_Drop);
		ProjectManager.PlaySound (SoundName.ouch);

		ProjectManager.play_at_pos (Particle_name.Task_Complition, new Vector2 (2.45f, -0.67f));
		// Only the sprite is hidden, so the object stays active and the coroutines started below
		// keep running.
		gameObject.GetComponent<SpriteRenderer> ().enabled = false;

		if (ProjectManager.characterIndex == 1) {
			GameObject.Find ("Icon").transform.position = new Vector2(2.16f, -1.81f);
			GameObject.Find ("Icon").GetComponent<Animator>().enabled = true;
		} else {
			GameObject.Find ("Icon").transform.position = new Vector2(2.49f, -1.77f);
			GameObject.Find ("Packet_Cotton").transform.position = new Vector2(0.31f, -0f);
			GameObject.Find ("Icon").GetComponent<Animator>().enabled = true;
		}

		StartCoroutine (Wait ());
	}
	/// <summary>
	/// Counted from the cotton drop, the packet starts leaving at 3 seconds and reaches x 5 at 4
	/// seconds. The next icon is activated at 4 seconds, as the move ends.
	/// </summary>
	IEnumerator Wait() {
		yield return new WaitForSeconds (3f);
		iTween.MoveTo (GameObject.Find ("Packet_Cotton"), new Vector2 (5f, 0f), 1f);
		StartCoroutine (WaitAndLoadNextScene (1.0f));
	}
	#endregion
}
