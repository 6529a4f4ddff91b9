/*
 * Keeps swapping the sprite of this object's SpriteRenderer, or of its UI Image when there is no
 * SpriteRenderer, for a random entry from spritesToToggle, from a coroutine started on every
 * enable unless click mode is chosen. In click mode, OnClickSpriteOnOff toggles visibility
 * instead.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ToggleSprites : MonoBehaviour
{
    public Sprite[] spritesToToggle ;

    public bool onOffRandomly;
    public bool OnOffOnClick;

    [Range(0, 5)]
    public float toggleAfterTime = 1;

    public float minRange = 0.2f;
    public float maxRange = 0.8f;
    // Use this for initialization
    void OnEnable()
    {
        if(onOffRandomly)
        {
            // The random interval replaces the inspector value and is chosen again on every
            // enable.
            toggleAfterTime = UnityEngine.Random.Range(minRange, maxRange);
        }

        if(!OnOffOnClick)
        {
            StartCoroutine(ChangeSprite());
            
        }
    }

    /// <summary>
    /// The integer Random.Range excludes its maximum, so any index from 0 to Length-1 can come up,
    /// including the sprite already shown. Each pass waits toggleAfterTime plus 0.3 s, so with an
    /// interval of 1 a new pick comes every 1.3 s.
    /// </summary>
    public IEnumerator ChangeSprite()
    {
        while (true)
        {
            if (gameObject.GetComponent<SpriteRenderer>() != null)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = spritesToToggle[UnityEngine.Random.Range(0, spritesToToggle.Length)];
                yield return new WaitForSeconds(toggleAfterTime);
            }
            else
            {
                gameObject.GetComponent<Image>().sprite = spritesToToggle[UnityEngine.Random.Range(0, spritesToToggle.Length)];
                yield return new WaitForSeconds(toggleAfterTime);
            } 
            yield return new WaitForSeconds(.3f);
        }
    }

    /// <summary>
    /// Click mode changes renderer visibility rather than the sprite, and only for a
    /// SpriteRenderer.
    /// </summary>
    public void OnClickSpriteOnOff()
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
            }
        }
    }


}
