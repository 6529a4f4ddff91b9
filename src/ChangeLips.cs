/*
 * Shows a lips sprite, set to laugh or cry, for a given time while hiding forGirl. Awake registers
 * the component as ProjectManager.changeLips so other scripts can call it.
 */
using UnityEngine;
using System.Collections;

public class ChangeLips : MonoBehaviour {

    public Sprite laugh, cry;
    public GameObject forGirl;
    void Awake()
    {
        ProjectManager.changeLips = this;
    }

    public void OnLips(float timeToWait)
    {
        ProjectManager.EnableDisableSpriteRenderer(gameObject,true);
        if (forGirl != null)
        {
            forGirl.SetActive(false);
        }
        // Every call starts its own timer and none is cancelled. For example, OnLips(2) followed 1
        // second later by OnLips(5) hides the lips again at the 2-second mark.
        StartCoroutine(Wait(timeToWait));
    }

    IEnumerator Wait(float timeToWait)
    {
        yield return new WaitForSeconds(timeToWait);
        ProjectManager.EnableDisableSpriteRenderer(gameObject,false);
        if (forGirl != null)
        {
            forGirl.SetActive(true);
        }
    }

    /// <summary>
    /// Laugh and Cry only swap the sprite; whether it is visible depends on OnLips.
    /// </summary>
    public void Laugh()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = laugh;
    }

    public void Cry()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = cry;
    }
}
