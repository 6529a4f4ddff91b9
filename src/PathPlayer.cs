/*
 * Plays one iTween animation on this object when it starts, using values set in the inspector.
 * toTransform chooses which iTween method runs. Every variant passes the iTweenPath named pathName
 * along with time, ease type, loop type and delay. The work happens in Start, so a copy left
 * disabled in the scene plays its path only when first enabled, as ScissorController does for the
 * Plate object.
 */
using UnityEngine;

public class PathPlayer : MonoBehaviour
{
    //init veriables
    public string pathName;
    /// <summary>
    /// Passed straight to iTween, so pingPong or loop keeps the animation repeating after its first
    /// run.
    /// </summary>
    public iTween.LoopType loopType;
    public ToTransform toTransform;
    /// <summary>
    /// Seconds iTween waits before the animation begins.
    /// </summary>
    public float delay;
    public iTween.EaseType EaseType = iTween.EaseType.linear;
    public float time = 1f;

    /// <summary>
    /// Chooses which iTween method PlayPath calls; each value maps to the iTween method of the same
    /// name.
    /// </summary>
    public enum ToTransform
    {
        MoveTo,
        MoveFrom,
        RotateTo,
        RotateFrom,
        ScaleTo,
        ScaleFrom
    }

    private void Start()
    {
        PlayPath();
    }

    private void PlayPath()
    {
        //set values and path for moving each AB gameobjects 
        if (toTransform == ToTransform.MoveFrom)
        {
            // Only this branch sets movetopath to false, so iTween adds no lead-in curve from the
            // object's current position to the first path node.
            iTween.MoveFrom(gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName), "time", time, "easeType", EaseType, "loopType", loopType, "delay", delay, "movetopath", false));
        }
        else if (toTransform == ToTransform.MoveTo)
        {
            iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName), "time", time, "easeType", EaseType, "loopType", loopType, "delay", delay));
        }
        else if (toTransform == ToTransform.ScaleFrom)
        {
            iTween.ScaleFrom(gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName), "time", time, "easeType", EaseType, "loopType", loopType, "delay", delay));
        }
        else if (toTransform == ToTransform.ScaleTo)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName), "time", time, "easeType", EaseType, "loopType", loopType, "delay", delay));
        }
        else if (toTransform == ToTransform.RotateTo)
        {
            iTween.RotateTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName), "time", time, "easeType", EaseType, "loopType", loopType, "delay", delay));
        }
        else if (toTransform == ToTransform.RotateFrom)
        {
            iTween.RotateFrom(gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName), "time", time, "easeType", EaseType, "loopType", loopType, "delay", delay));
        }
    }
}
