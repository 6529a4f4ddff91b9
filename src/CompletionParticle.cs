/*
 * A particle effect that survives scene loads and is registered as ProjectManager.complParticle.
 * Playing it starts every child ParticleSystem. If treatmentCompleted is assigned, it also marks
 * the scene completed, shows that object, and 3.5 seconds later hides it and loads scene index 2.
 */
using UnityEngine;
using System.Collections;

public class CompletionParticle : MonoBehaviour {

    public GameObject treatmentCompleted;

    // Use this for initialization
    void Start()
    {
		ProjectManager.complParticle = this;
		DontDestroyOnLoad (gameObject);
    }

    public void PlayParticleAtPos(Vector2 pos)
    {
        gameObject.transform.position = pos;
        PlayParticle();
    }

    public void PlayParticle()
    {
        // Only direct children are played; deeper descendants are not.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).transform.GetComponent<ParticleSystem>().Play();
        }
		StartCoroutine (Wait ());

    }

	IEnumerator Wait()
	{
        if (treatmentCompleted != null)
        {
            SceneLoader.SceneCompletedUpdateSelectionScene();
            treatmentCompleted.SetActive(true);
            yield return new WaitForSeconds(.5f);
            // This flag is set half a second in, before the scene changes.
            ProjectManager.isFromGamePlay = true;

            yield return new WaitForSeconds(3f);
            treatmentCompleted.SetActive(false);
            SceneLoader.LoadScene(2);
        }
	}
}
