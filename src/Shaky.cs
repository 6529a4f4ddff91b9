/*
 * Shakes this object once on Start with iTween.ShakePosition. The axis string is used as the hash
 * key, so floatUpto sets the amount on that axis.
 */
using UnityEngine;

public class Shaky : MonoBehaviour
{
    //init veriables
    public iTween.LoopType loopType;
    public float delay;
    public float floatUpto;
    public iTween.EaseType EaseType = iTween.EaseType.linear;
    public float time = 1f;
    public string axis = "x";

    private void Start()
    {
        Shake();
    }

    private void Shake()
    {
        iTween.ShakePosition(gameObject, iTween.Hash("time", time, axis, floatUpto, "easeType", EaseType, "loopType", loopType,"delay",delay));
    }
}
