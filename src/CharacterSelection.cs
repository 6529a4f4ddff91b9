/*
 * Stores the chosen character index in ProjectManager, plays the achievement sound and the
 * celebration particles, then loads the FirstAid scene.
 */
using UnityEngine;
using System.Collections;

public class CharacterSelection : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
		
    }

    public void Selected(int Index)
    {
        ProjectManager.PlaySound(SoundName.button_press, false, 0);
        Debug.Log(Index);
        ProjectManager.characterIndex = Index;
        StartCoroutine(WaitAndLoadScenePlayCompletionParticle(3f, "FirstAid"));
    }


	IEnumerator WaitAndLoadScenePlayCompletionParticle(float waitTime,string nameOfScene)
	{
		ProjectManager.PlaySound(SoundName.acheivement, false, 0);
		ProjectManager.playparticles(Particle_name.Ending_celebrations);
		// The coroutine always waits a fixed 1 second before loading the scene.
		yield return new WaitForSeconds(1f);
		SceneLoader.LoadScene(nameOfScene);
	}
    public void StopAnim()
    {
        // Removing the Animator stops all animation on this object from this point on.
        Destroy(gameObject.GetComponent<Animator>());
    }

}
