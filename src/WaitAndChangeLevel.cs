/*
 * Loads scene levelnumber after loadAfterTime seconds. The wait starts either automatically in
 * Start when changeOnStart is set, or through ChangeLevelOnClick.
 */
using UnityEngine;
using System.Collections;

public class WaitAndChangeLevel : MonoBehaviour {

	public int levelnumber;
	public bool changeOnStart;
	public float loadAfterTime;

	void Start ()
	{
		if(changeOnStart)
		{
			StartCoroutine(ChangeLevel());
		}
	}

	public IEnumerator ChangeLevel ()
	{
			yield return new WaitForSeconds (loadAfterTime);
		   SceneLoader.LoadScene(levelnumber);
	}

	void ChangeLevelOnClick ()
	{
		StartCoroutine(ChangeLevel());
	}

}
