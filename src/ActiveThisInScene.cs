/*
 * Registers itself with ProjectManager so other scripts can show or hide it, and hides itself
 * outside scene index 1. Nothing happens once ad removal has been purchased.
 */
using UnityEngine;

public class ActiveThisInScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
        ProjectManager.activeInScene = this;
	}

    public void ActivateThisObject(bool value)
    {
        if (!ProjectManager.isRemoveAdsPurchased())
        {
            if (!value)
            {
                gameObject.SetActive(false);
            }
            else
            {
                // Passing true does not reactivate this object; it only sends CheckNow to the
                // CheckLink on the object named "Check Links".
                GameObject.Find("Check Links").GetComponent<CheckLink>().SendMessage("CheckNow");
            }
        }
    }
	// Update is called once per frame
	void Update () {
        // This runs every frame, so the object is hidden as soon as any scene other than index 1
        // is loaded.
        if (Application.loadedLevel != 1)
        {
            ActivateThisObject(false);
        }
	}
}
