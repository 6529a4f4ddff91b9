using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BgMover : MonoBehaviour {

	Queue<GameObject> queOfClones = new Queue<GameObject>();

	public GameObject BackGround;

	GameObject bg, clone;

	public float speed = 0.1f;
	// Use this for initialization
	void Awake () {
		StartCoroutine (InstantiateBg ());
	}

	IEnumerator DelClones ()
	{
		yield return new WaitForSeconds (2f);
		// The queue keeps creation order, so the oldest queued clone is removed first.
		clone = queOfClones.Dequeue ();
		Destroy (clone);
	}

	/// <summary>
	/// Every 1.5 s, two clones are made and queued. Two DelClones remove the two oldest 2 s after
	/// the second clone is made.
	/// </summary>
	IEnumerator InstantiateBg ()
	{
		while(true)
		{
			bg = Instantiate (BackGround)as  GameObject;
			queOfClones.Enqueue(bg);
			bg.transform.SetParent (gameObject.transform);
			yield return new WaitForSeconds(1.5f);

			bg = Instantiate ( BackGround )as  GameObject;
			bg.transform.position = new Vector2(0f, 11.4f);
			bg.transform.SetParent (gameObject.transform);
			queOfClones.Enqueue(bg);

			StartCoroutine(DelClones());
			StartCoroutine(DelClones());
		}

	}


}
