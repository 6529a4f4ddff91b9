/*
 * Loads the scene named nameOfSceneToLoad after afterTime seconds, five by default, counted from
 * Start.
 */
using UnityEngine;
using System.Collections;

public class LoadMainMenuAfterTime : MonoBehaviour {
	
	public string nameOfSceneToLoad;

	public float afterTime = 5f;
	
	void Start () {
		StartCoroutine(WaitAndLoad());
	}

	IEnumerator WaitAndLoad ()
	{
		yield return new WaitForSeconds (afterTime);
		SceneLoader.LoadScene (nameOfSceneToLoad);
	}
}
