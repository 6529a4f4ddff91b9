/*
 * Makes a blink loop that runs for as long as the object stays active. It switches a
 * SpriteRenderer on and off, or a UI Image when there is no SpriteRenderer. A hidden phase lasts 1
 * to 2 seconds and a shown phase 0.4 to 0.6 seconds, each picked at random.
 */
using UnityEngine;
using System.Collections;

public class Eye_Blinking : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		// Unity stops this coroutine when the GameObject is deactivated, so each reactivation
		// starts one fresh loop.
		StartCoroutine (Eye_Blink ());
	}

	public IEnumerator Eye_Blink()
	{	
		while (true) {
            // The SpriteRenderer is looked up on every pass, so the branch follows whichever
            // component exists at that moment.
            if (gameObject.GetComponent<SpriteRenderer>() != null)
            {
                if (!gameObject.GetComponent<SpriteRenderer>().enabled)
                {
                    yield return new WaitForSeconds(Random.Range(1f, 2f));
                    gameObject.GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    yield return new WaitForSeconds(Random.Range(.4f, .6f));
                    gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
            else
            {
                if (!gameObject.GetComponent<UnityEngine.UI.Image>().enabled)
                {
                    yield return new WaitForSeconds(Random.Range(1f, 2f));
                    gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
                }
                else
                {
                    yield return new WaitForSeconds(Random.Range(.4f, .6f));
                    gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
                }
            }
        }
	}
}
