/*
 * On Start, stops all sounds through ProjectManager.MFX. Then, when the IsSoundOn preference is
 * not 1 (an unset key reads as 0), it plays this scene's configured sound and, in build index 1,
 * starts a ten-second repeating coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SoundPlayer : MonoBehaviour
{
    public SoundName soundToPlay;
    public bool loop;
    // Use this for initialization
    void Start () {

		if (ProjectManager.MFX != null)
		{
			ProjectManager.MFX.StopAll ();
		}
        if (PlayerPrefs.GetInt("IsSoundOn")!=1)
        {
			if (ProjectManager.MFX != null)
			{
				ProjectManager.MFX.Play(soundToPlay, loop);
			}
            if (Application.loadedLevel == 1)
            {
                StartCoroutine(PlayMamaVOs());
            }
        }
    }

    IEnumerator PlayMamaVOs()
    {

        // Each pass waits ten seconds and starts a fresh copy of itself, so the cycle repeats
        // while this object stays active.
        yield return new WaitForSeconds(10);

        StartCoroutine(PlayMamaVOs());
    }
}
