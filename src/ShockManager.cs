/*
 * Plays the electric-shock sequence in two scenes. In the main flow, PlayAnim shows the shock
 * effects and starts two coroutines that share the static ProjectManager.drag.isColide flag.
 * WaitAndShock flickers the character against its shock sprite while the flag is set, and
 * SecondDrag clears it after 1.5 seconds. The first shock only resets the paddle; the next one
 * disables it and loads SceneSelection with sound and particles. PlayAnimHeartRepair repositions
 * the shock objects and, two seconds later, returns to the first layer and enables the wires.
 */
using UnityEngine;
using System.Collections;

public class ShockManager : MonoBehaviour {

	public GameObject[] shockBody;
	public GameObject ligthEffect;
	public GameObject shockLayer;
	/// <summary>
	/// Set in Start from the Characters children; it stays unassigned in the HeartRepair scene,
	/// where Start skips the lookup.
	/// </summary>
	GameObject character;
	public GameObject secondLayer;
	public GameObject firstLayer;
	/// <summary>
	/// False until SecondDrag has run once; it decides whether a shock only resets the paddle or
	/// ends the scene.
	/// </summary>
	bool forOnce=false;

	// Use this for initialization
	void Start () {
				if (Application.loadedLevelName != "HeartRepair") {
						CheckWhichChildIsActive ();
				} 
	}
	 
	///////====================LITTLE HEART===============
	public void PlayAnim()
	{
		ProjectManager.PlaySound (SoundName.electric_shock, false, 0);
		// Index 1 selects the female shout; every other index gets the male one.
		if (ProjectManager.characterIndex != 1) {
			ProjectManager.PlaySound (SoundName.male_shout, false, 0);
				} else
			ProjectManager.PlaySound (SoundName.female_shout, false, 0);
		GameObject.Find ("Paddle").transform.position = new Vector3 (0, 0, 0);
		ligthEffect.SetActive (true);
		shockLayer.SetActive (true);
        StartCoroutine(WaitAndShock());
        StartCoroutine(SecondDrag());
	}


	///////====================HEART REPAIR===============

	public void PlayAnimHeartRepair()
	{
		ProjectManager.PlaySound (SoundName.electric_shock, false, 0);
		shockLayer.SetActive (true);
		ProjectManager.indicator.OffIndicator ();
		GameObject.Find ("ShockLayer").transform.position = new Vector2 (15.33f, 1.99f);
		GameObject.Find ("paddle right").transform.position = new Vector2 (17.9f,-2.3f);
		GameObject.Find ("paddle left").transform.position = new Vector2 (12.8f,-2.4f);

		StartCoroutine (Wait ());

	}

	IEnumerator Wait()
	{
		
		yield return new WaitForSeconds (2f);
		ProjectManager.activateNextIcon.Activate ();
		Camera.main.transform.position = new Vector3 (0, 0, -10f);
		secondLayer.SetActive (false);
		firstLayer.SetActive (true);
		ProjectManager.wiresClickable = true;
	}

	IEnumerator WaitAndShock()
	{
        // Each pass shows the shock body for 0.1 s and then the character for 0.1 s, so the loop
        // always exits with the character visible once SecondDrag clears the flag.
        while (ProjectManager.drag.isColide)
        {
            yield return new WaitForSeconds(0.1f);
            ShockAnim(true);
            yield return new WaitForSeconds(0.1f);
            ShockAnim(false);
        }

	}

	IEnumerator SecondDrag()
	{
		yield return new WaitForSeconds (1.5f);
		if (!forOnce){	
			ProjectManager.drag.isColide = false;
			GameObject.Find ("Paddle").transform.position = new Vector3 (0, -2.5f, 0);
			ligthEffect.SetActive (false);
			shockLayer.SetActive (false);
			forOnce = true;
		}
		else{
			ProjectManager.drag.isColide = false;
			GameObject.Find ("Paddle").transform.position = new Vector3 (0, -2.5f, 0);
			GameObject.Find ("Paddle").GetComponent<BoxCollider2D>().enabled=false;
			ligthEffect.SetActive (false);
			shockLayer.SetActive (false);
			Debug.Log ("Scene Selection");
			StartCoroutine (WaitAndLoadScenePlayCompletionParticle (3f, "SceneSelection"));
		}
		
	}

	void ShockAnim(bool value)
	{
		character.SetActive (!value);
		shockBody [ProjectManager.characterIndex].SetActive (value);
	}

	void CheckWhichChildIsActive()
	{
		// Only the first three children are checked; if several are active, the last one found is
		// kept.
		for (int i = 0; i < 3; i++) {
						if (GameObject.Find ("Characters").transform.GetChild (i).transform.gameObject.activeInHierarchy) {
								character = GameObject.Find ("Characters").transform.GetChild (i).transform.gameObject;
						}
				}
	}

	IEnumerator WaitAndLoadScenePlayCompletionParticle(float waitTime , string nameOfScene){
		ProjectManager.PlaySound (SoundName.acheivement, false, 0);

		ProjectManager.playparticles (Particle_name.Ending_celebrations);
		yield return new WaitForSeconds (1f);
		SceneLoader.LoadScene (nameOfScene);
	}
	
}
