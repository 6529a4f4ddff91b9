/*
 * Blinks this object's SpriteRenderer, or its UI Image when there is no SpriteRenderer, from a
 * coroutine started on every enable, unless click mode is chosen. In click mode only
 * OnClickSpriteOnOff changes visibility.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
public class SpriteOnOff : MonoBehaviour {

    public bool onOffRandomly;
    public bool OnOffOnClick;

    [Range(0, 5)]
    public float onOffAfterTime = 1;

    public float minRange = 0.2f;
    public float maxRange = 0.8f;
    void OnEnable()
    {
        if (onOffRandomly)
        {
            // The random pick lies between minRange and maxRange, replaces the inspector value and
            // is made again on every enable.
            onOffAfterTime = UnityEngine.Random.Range(minRange, maxRange);
        }

        if (!OnOffOnClick)
        {
            StartCoroutine(ChangeSprite());

        }
    }

    /// <summary>
    /// When visible, a pass hides the graphic and waits onOffAfterTime plus 0.3 s. The next pass
    /// shows it and waits 0.3 s. With onOffAfterTime at 1 the graphic is hidden for 1.3 s and shown
    /// for 0.3 s.
    /// </summary>
    public IEnumerator ChangeSprite()
    {
        while (true)
        {
            if (gameObject.GetComponent<SpriteRenderer>() != null)
            {
                if (gameObject.GetComponent<SpriteRenderer>().enabled == false)
                {
                    gameObject.GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    yield return new WaitForSeconds(onOffAfterTime);
                }
            }
            else
            {
                // With no SpriteRenderer, the object is expected to carry an Image.
                if (gameObject.GetComponent<Image>().enabled == false)
                {
                    gameObject.GetComponent<Image>().enabled = true;
                }
                else
                {
                    gameObject.GetComponent<Image>().enabled = false;
                    yield return new WaitForSeconds(onOffAfterTime);
                }

            }
            yield return new WaitForSeconds(.3f);
        }
    }

    public void OnClickSpriteOnOff()
    {
        // Only a SpriteRenderer is toggled, so an object with only an Image does not change.
        if (gameObject.GetComponent<SpriteRenderer>() != null)
        {
            if (gameObject.GetComponent<SpriteRenderer>().enabled == false)
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }
 }
