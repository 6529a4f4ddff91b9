/*
 * Registers itself as ProjectManager.indicator on Start and shows or hides by toggling its
 * SpriteRenderer, so the object stays active; SetActiveAtPos also moves it.
 */
using UnityEngine;

public class Indicator : MonoBehaviour {

	void Start ()
	{
		ProjectManager.indicator = this;
	}

	public void SetActiveAtPos (Vector2 pos)
	{
		SetActive (true);
		gameObject.transform.position = pos;
	}

	public void SetActive (bool value)
	{
		gameObject.GetComponent<SpriteRenderer> ().enabled = value;
	}

	public void OnIndicator()
	{
		gameObject.GetComponent<SpriteRenderer> ().enabled = true;
	}
	
	public void OffIndicator()
	{
		gameObject.GetComponent<SpriteRenderer> ().enabled = false;
	}

}
