/*
 * Animates the selection screen and records the choice. Start deactivates
 * ProjectManager.activeInScene when one is set, and after two seconds it starts four coroutines.
 * Each coroutine moves one named object along its own iTweenPath in a 3.5-second ping-pong loop.
 * LoadLevel stores the chosen number in AppController.motherNumber and loads build index 3, and
 * GoToMainMenu loads index 1.
 */
using UnityEngine;
using System.Collections;
using NJG;


public class SelectionScene : MonoBehaviour {

    /// <summary>
    /// Scratch values shared by all four animation coroutines. Each coroutine sets every value it
    /// uses just before its MoveTo, so the initial values never reach a tween.
    /// </summary>
    Vector3 EndPoint;
    float delay;

    iTween.LoopType loopType;
    float time = 1f;
    iTween.EaseType EaseType = iTween.EaseType.linear;

    // Use this for initialization
    void Start()
    {
        if (ProjectManager.activeInScene!=null)
        {
            ProjectManager.activeInScene.ActivateThisObject(false);
        }
        StartCoroutine(Wait());

    }
    IEnumerator Wait() {

        yield return new WaitForSeconds (2.0f);

        StartCoroutine(AsianAnimation());
        StartCoroutine(BlackAnimation());
        StartCoroutine(ChineseAnimation());
        StartCoroutine(EnglishAnimation());
    }
    IEnumerator AsianAnimation()
    {
        // The shared fields are set and used with no yield in between, so the four coroutines
        // cannot overwrite one another's settings.
        yield return new WaitForSeconds(0.0f);
        EndPoint = new Vector3(0, 0, 3.1f);
        time = 3.5f;
        // With the 0.1-second delay here and in ChineseAnimation, those two objects start 0.1
        // seconds after the Black and English ones.
        delay = 0.1f;
        loopType = iTween.LoopType.pingPong;
        EaseType = iTween.EaseType.linear;
       
        GameObject AsianMommy = GameObject.Find("1-asian-mom");
        iTween.MoveTo(AsianMommy, iTween.Hash("path", iTweenPath.GetPath("SinPathAsian"), "time", time, "easetype", EaseType, "delay", delay, "looptype", loopType));
    }
    IEnumerator BlackAnimation()
    {
        yield return new WaitForSeconds(0.0f);
        EndPoint = new Vector3(0, 0, 3.1f);
        time = 3.5f;
        delay = 0;
        loopType = iTween.LoopType.pingPong;
        EaseType = iTween.EaseType.linear;

        GameObject BlackMommy = GameObject.Find("2-black-mom");
        iTween.MoveTo(BlackMommy, iTween.Hash("path", iTweenPath.GetPath("SinPathBlack"), "time", time, "easetype", EaseType, "delay", delay, "looptype", loopType));
    }
    IEnumerator ChineseAnimation()
    {
        yield return new WaitForSeconds(0.0f);
        EndPoint = new Vector3(0, 0, 3.1f);
        time = 3.5f;
        delay = 0.1f;
        loopType = iTween.LoopType.pingPong;
        EaseType = iTween.EaseType.linear;

        GameObject ChineseMommy = GameObject.Find("3-chinese-mom");
        iTween.MoveTo(ChineseMommy, iTween.Hash("path", iTweenPath.GetPath("SinPathChinese"), "time", time, "easetype", EaseType, "delay", delay, "looptype", loopType));
    }
    IEnumerator EnglishAnimation()
    {
        yield return new WaitForSeconds(0.0f);
        EndPoint = new Vector3(0, 0, 3.1f);
        time = 3.5f;
        delay = 0;
        loopType = iTween.LoopType.pingPong;
        EaseType = iTween.EaseType.linear;

        GameObject EnglishMommy = GameObject.Find("4-english-mom");
        iTween.MoveTo(EnglishMommy, iTween.Hash("path", iTweenPath.GetPath("SinPathEnglish"), "time", time, "easetype", EaseType, "delay", delay, "looptype", loopType));
    }
    /// <summary>
    /// The number is saved in a static field, so it outlives the scene change.
    /// </summary>
    public void LoadLevel(int mamaNumber)
    {
        Debug.Log("Mama Number" + mamaNumber);
        AppController.motherNumber = mamaNumber;
        Application.LoadLevel (3);
	}

    void GoToMainMenu()
    {
        Application.LoadLevel(1);
    }
 
}
