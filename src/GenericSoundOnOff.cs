/*
 * Runs a sound toggle button. PlayerPrefs key IsSoundOn holds the state: 1 means muted and any
 * other value means sound on. Sprite 0 shows on and sprite 1 shows muted. Turning sound on
 * restarts the current scene's music through ProjectManager.MFX.
 */
using UnityEngine;

public class GenericSoundOnOff : MonoBehaviour {
    public Sprite[] OnOffSprites;
	// Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("IsSoundOn") != 1)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = OnOffSprites[0];
            PlayAudio();
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = OnOffSprites[1];
            ProjectManager.MFX.StopAll();
        }

    }

    void PlayAudio()
    {
        // A scene named MainMenu gets the mainmenu track and any scene at index 2 or above gets
        // gameplay. Other scenes play nothing.
        if (Application.loadedLevelName == "MainMenu" && ProjectManager.MFX != null)
        {
			ProjectManager.MFX.Play (SoundName.mainmenu, true);
        }
        if ((Application.loadedLevel >= 2) && ProjectManager.MFX != null)
        {
			ProjectManager.MFX.Play (SoundName.gameplay, true);
        }
    }

    public void SoundOnOff()
    {
        Debug.Log("SoundOnOff Clicked");
        // A missing key reads as 0, so the first press mutes.
        if (PlayerPrefs.GetInt("IsSoundOn") == 0)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = OnOffSprites[1];
            if (ProjectManager.MFX != null)
            {
                ProjectManager.MFX.StopAll();
            }
            PlayerPrefs.SetInt("IsSoundOn", 1);
        }
        else
        {
            PlayerPrefs.SetInt("IsSoundOn", 0);
            gameObject.GetComponent<SpriteRenderer>().sprite = OnOffSprites[0];
            PlayAudio();
        }
        // Save writes the preference to disk now instead of at quit.
        PlayerPrefs.Save();
    }
}
