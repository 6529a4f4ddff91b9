using UnityEngine;

public class GoToSelection : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Build index 3, so the build order decides which scene opens.
	/// </summary>
	void GoToSelectionScene () 
	{
		Application.LoadLevel(3);
	}
}
