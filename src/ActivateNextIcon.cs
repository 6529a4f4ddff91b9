/*
 * Runs a chain of icons. Whichever icon was enabled most recently registers itself with
 * ProjectManager, and Activate hides it and reveals the next one.
 */
using UnityEngine;

public class ActivateNextIcon : MonoBehaviour {

    public GameObject NextIcon;
    public bool isLastIcon;
	// Use this for initialization
    void OnEnable()
    {
        ProjectManager.activateNextIcon = this;
    }
	
    public void Activate()
    {
        // The last icon in the chain only hides itself and plays no sparkle sound.
        if (!isLastIcon)
        {
            NextIcon.SetActive(true);
            gameObject.SetActive(false);
             ProjectManager.PlaySound(SoundName.sparkle, false, 0);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
