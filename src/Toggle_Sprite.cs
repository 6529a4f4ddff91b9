/*
 * Runs a loop for as long as the object is active. It waits onOffAfterTime, shows
 * spritesToToggle[1], waits the same time again, then goes back to spritesToToggle[0] and plays an
 * attached AudioSource if there is one. It uses a SpriteRenderer, or a UI Image when there is no
 * SpriteRenderer.
 */
using UnityEngine;
using System.Collections;

public class Toggle_Sprite : MonoBehaviour {

public Sprite[] spritesToToggle;
	public  	bool 	onOffRandomly; 						// should our sprite spontaniuosly break on and off?
	[Range(0.0f,5.0f)]
	public	float	onOffAfterTime	=	1f;					// time gap between 2 sprite toggling;
	public	float	minRange=1;							// minimum range for onOffAfterTime
	public 	float 	maxRange=3;							// maximum range for onOffAfterTime


	void OnEnable () {
		if (onOffRandomly) {	// optional value to enable random toggling 
			// With onOffRandomly set, the interval is drawn once per enable between minRange and
			// maxRange (1 to 3 seconds by default) and replaces the inspector value. The Range
			// attribute only limits the inspector slider.
			onOffAfterTime = Random.Range (minRange, maxRange);
		}
		StartCoroutine (Toggle ());

	}
	
	public IEnumerator	Toggle(){
		while(true){
			// One full cycle lasts twice onOffAfterTime, for example 2 seconds at the default of
			// 1.
			yield return new WaitForSeconds (onOffAfterTime);
            if (gameObject.GetComponent<SpriteRenderer>() == null)
            {
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = spritesToToggle[1];
                yield return new WaitForSeconds(onOffAfterTime);
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = spritesToToggle[0];
                
                if (gameObject.GetComponent<AudioSource>() != null)
                {
                    gameObject.GetComponent<AudioSource>().Play();
                }
            }
            else
            {

                gameObject.GetComponent<SpriteRenderer>().sprite = spritesToToggle[1];
                yield return new WaitForSeconds(onOffAfterTime);
                gameObject.GetComponent<SpriteRenderer>().sprite = spritesToToggle[0];
                
                // The sound plays at the moment the sprite returns to index 0.
                if (gameObject.GetComponent<AudioSource>() != null)
                {
                    gameObject.GetComponent<AudioSource>().Play();
                }
                
            }
		}
	}
}
