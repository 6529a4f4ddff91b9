/*
 * Shows only the character at ProjectManager.characterIndex, hiding the rest first; the index must
 * fall within setOfCharacters.
 */
using UnityEngine;

public class WhichCharacter : MonoBehaviour {

	public GameObject[] setOfCharacters;

	// Use this for initialization
	void Awake () {

		SetCharacter ();

	}
	
	public void SetCharacter ()
	{
		foreach(GameObject character in setOfCharacters)
		{
			character.SetActive(false);
		}
		setOfCharacters [ProjectManager.characterIndex].SetActive (true);
	}

}
