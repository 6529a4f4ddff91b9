/*
 * Loads scenes by name. Four names are routed through "CMain Scene" at once, with the requested
 * name kept in DProjectManager.loadSceneName. Any other scene loads after an achievement sound,
 * ending particles and a one-second pause. Home loads build index 1.
 */
using UnityEngine;
using System.Collections;

public class SS : MonoBehaviour {
	void Start () {
	}
    public void LoadScene(string nameOfScene)
    {
        if (nameOfScene == "HeartReplace" || nameOfScene == "HeartRepair" || nameOfScene == "heart_aorta_asf" || nameOfScene == "scene_vein")
        {
            DProjectManager.loadSceneName = nameOfScene;
            // The requested name is stored before being replaced, so the loaded scene can read it.
            nameOfScene = "CMain Scene";
            Application.LoadLevel(nameOfScene);
            return;
        }
        StartCoroutine(WaitAndLoadScenePlayCompletionParticle(3.0f, nameOfScene));
    }

    IEnumerator WaitAndLoadScenePlayCompletionParticle(float waitTime, string nameOfScene)
    {
        ProjectManager.PlaySound(SoundName.acheivement);
        ProjectManager.playparticles(Particle_name.Ending_celebrations);
        yield return new WaitForSeconds(1.0f);
        SceneLoader.LoadScene(nameOfScene);
    }
    public void Home()
    {
        SceneLoader.LoadScene(1);
    }
}
