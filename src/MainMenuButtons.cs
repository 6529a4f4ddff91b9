/*
 * Runs the main menu: a looping coroutine replays a sound, Play shows celebration particles and
 * then loads character selection, and the other handlers open web pages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainMenuButtons : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Wait());
    }
    /// <summary>
    /// Restarts itself at the end, so the sound plays at 2 s and then every 12 s (10 + 2).
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2);
        ProjectManager.PlaySound(SoundName.heart_surgery);
        yield return new WaitForSeconds(10);
        StartCoroutine(Wait());

    }
    public void Play()
    {
        StartCoroutine(WaitAndLoad());
    }
    /// <summary>
    /// Particles start first, and the scene loads one second later.
    /// </summary>
    IEnumerator WaitAndLoad()
    {
        ProjectManager.playparticles(Particle_name.Ending_celebrations);
        yield return new WaitForSeconds(1);
        SceneLoader.LoadScene("CharacterSelection");
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL("https://privacy.example/game-privacy-policy/");

    }

    void GoingToStore()
    {
        // The store page is chosen by appending this app's bundle identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
    }

}
