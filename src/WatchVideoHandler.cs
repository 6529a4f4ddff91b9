/*
 * Locks a tk2d button behind a rewarded video unless ads are removed or this object's video was
 * already watched. The watched state is stored in PlayerPrefs under the GameObject's name, with 1
 * meaning watched. Awake saves the button's original target and message and reroutes clicks to
 * WatchVideoCaller, which asks the WatchVideoHandler object to show the ad. VideoWatched records
 * the reward, then restores the saved routing or swaps the button for a 2D collider, and removes
 * the video-marked children.
 */
using UnityEngine;
using System.Collections;

public class WatchVideoHandler : MonoBehaviour {


    GameObject currTargetObject;
    string currMessageName;
    BoxCollider2D coll;

    void Awake()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            if (!hasVideoWatched())
            {
                PlayerPrefs.SetString("ObjectToFind", gameObject.name);
                // Saved so VideoWatched can restore the original click handler.
                currTargetObject = gameObject.GetComponent<tk2dButton>().targetObject;
                currMessageName = gameObject.GetComponent<tk2dButton>().messageName;
                gameObject.GetComponent<tk2dButton>().targetObject = gameObject;
                gameObject.GetComponent<tk2dButton>().messageName = "WatchVideoCaller";
            }
            else
            {
                DestroyVideoButton();
            }
        }
        else
        {
            DestroyVideoButton();
        }
        
    }

    void ResetPlayerPrefs()
    {
        PlayerPrefs.SetInt(gameObject.name, 0);
    }

    public bool hasVideoWatched()
    {
        Debug.Log("hasVideoWatched : " + PlayerPrefs.GetInt(gameObject.name));
        if (PlayerPrefs.GetInt(gameObject.name) == 1)
            return true;

        return false;
    }

    public void WatchVideoCaller()
    {
        if (GameObject.Find("WatchVideoHandler").activeInHierarchy)
        {
            PlayerPrefs.SetString("ObjectToFind", gameObject.name);
            GameObject.Find("WatchVideoHandler").GetComponent<WatchVieo>().SendMessage("ShowRewardedAd");
        }
    }

    public void VideoWatched()
    {
        PlayerPrefs.SetInt(gameObject.name, 1);
        
        // A button whose original message names EnableDragableCollider is not restored; it gets a
        // 2D collider instead.
        if (!currMessageName.Contains("EnableDragableCollider"))
        {
            gameObject.GetComponent<tk2dButton>().targetObject = currTargetObject;
            gameObject.GetComponent<tk2dButton>().messageName = currMessageName;
        }
        else
        {
            StartCoroutine(EnableDragableCollider());   
        }

        DestroyVideoButton();
    }

    void DestroyVideoButton()
    {
        // Destroy is deferred to the end of the frame, so childCount and the child indexes stay
        // stable while this loop runs.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (gameObject.transform.GetChild(i).transform.name.Contains("video"))
            {
                Destroy(gameObject.transform.GetChild(i).transform.gameObject);
            }
        }
    }
    
    IEnumerator EnableDragableCollider()
    {        
        Destroy(gameObject.GetComponent<tk2dButton>());
        Destroy(gameObject.GetComponent<BoxCollider>());
        // Destroy only takes effect at the end of the frame, so the wait lets the removed
        // components go before the 2D collider is added.
        yield return new WaitForSeconds(1);
        gameObject.AddComponent<BoxCollider2D>();
        gameObject.GetComponent<BoxCollider2D>().size = new Vector2(0.81f, 0.83f);
    }
}
