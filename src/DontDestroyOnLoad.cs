using UnityEngine;

/// <summary>
/// Keeps this object across scenes and destroys new copies once more than two exist.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour {

    
	// Use this for initialization
	void Awake () {
        DontDestroyOnLoad(gameObject);
        if (FindObjectsOfType<DontDestroyOnLoad>().Length > 2)
        {
            Debug.Log("More than 1");
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
