/*
 * While this object is enabled, the back button and the objects named "chosni icon" and "toys
 * basket" stop taking taps, and disabling it restores them. The back button loses both its
 * tk2dButton and its BoxCollider; the other two lose only their tk2dButton.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {

    public GameObject backButton;

    void OnEnable()
    {
        Debug.Log("Inside OnEnable");
        backButton.GetComponent<tk2dButton>().enabled = false;
        backButton.GetComponent<BoxCollider>().enabled = false;
        // GameObject.Find returns only active objects, so both named objects must be active
        // whenever this object is enabled or disabled.
        GameObject.Find("chosni icon").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("toys basket").GetComponent<tk2dButton>().enabled = false;
    }

    void OnDisable()
    {
        Debug.Log("Inside OnEnable");
        backButton.GetComponent<tk2dButton>().enabled = true;
        backButton.GetComponent<BoxCollider>().enabled = true;
        GameObject.Find("chosni icon").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("toys basket").GetComponent<tk2dButton>().enabled = true;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
