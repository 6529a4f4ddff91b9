/*
 * Fires Animator triggers by their configured names. With autoStopAnim set, Start fires the start
 * trigger and schedules the stop trigger after stopAutoAnimAfterTime seconds. A 3D collision with
 * an object whose name matches nameCheckForCollision fires start or stop, depending on which
 * inspector flag is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartStopAnimation : MonoBehaviour {

    public  string startParameterName;
    public  string stopParameterName;

    [SerializeField]
    private bool OnCollisionStartAnimation;
    [SerializeField]
    private bool OnCollisionStopAnimation;
    [SerializeField]
    private string nameCheckForCollision;

    public  bool   autoStopAnim   ;
    public  float  stopAutoAnimAfterTime = 5f ;
	// Use this for initialization
	void Start ()
    {
        if (autoStopAnim)
        {
            StartAnimation();
            // Invoke looks up StopAnimation by its string name, so the method must keep that name.
            Invoke("StopAnimation", stopAutoAnimAfterTime);
        }
	}
    public void StartAnimation()
    {
        if(startParameterName == "StartScrollAnim")
        {
        }
        if(startParameterName == "StartCircleAnimation")
        {
        }
        // Needs an Animator on this object whose controller has a trigger with this name.
        gameObject.GetComponent<Animator>().SetTrigger(startParameterName);
    }

	public void StopAnimation()
    {
        if(startParameterName == "StopScrollAnim")
        {
        }
        gameObject.GetComponent<Animator>().SetTrigger(stopParameterName);
    }
    void OnCollisionEnter( Collision col)
    {
        // Names are compared exactly. When both flags are set, only StartAnimation runs.
        if (col.gameObject.name == nameCheckForCollision)
        {
            if (OnCollisionStartAnimation)
            {
                StartAnimation();
                if (col.gameObject.name == "ShowerCollider")
                {
                }
            }
            else if (OnCollisionStopAnimation)
            {
                StopAnimation();
                if (col.gameObject.name == "ShowerCollider")
                {
                }
            }
            else
            {

            }
        }
    }
    /// <summary>
    /// After one second, activates the next icon through ProjectManager and flips the flags so that
    /// the next matching collision stops the animation instead of starting it.
    /// </summary>
    IEnumerator ActivateNextIcon()
    {
        yield return new WaitForSeconds(1);
        ProjectManager.activateNextIcon.Activate();
        OnCollisionStopAnimation = true;
        OnCollisionStartAnimation = false;

     
    }

    /// <summary>
    /// After one second, activates the next icon and destroys this whole object.
    /// </summary>
    IEnumerator ActivateNextIcon2()
    {
        yield return new WaitForSeconds(1);
        ProjectManager.activateNextIcon.Activate();
        Destroy(gameObject);
    }

    void StartDepthMask()
    {
        // Finds the object by its scene name, DepthMask, which must carry a PathPlayer.
        GameObject.Find("DepthMask").GetComponent<PathPlayer>().enabled = true;
    }
    void OnDisable()
    {
    }
   
}
