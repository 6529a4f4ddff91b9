/*
 * Controls this object's fade by firing the Animator triggers StartTransparency255,
 * StartTransparency0 and DefaultState.
 */
using UnityEngine;

public class ColorController : MonoBehaviour {

    public void StartTransparency()
    {
        gameObject.GetComponent<Animator>().SetTrigger("StartTransparency255");
    }

    public void StopTransparency()
	{
		Debug.Log ("Triggered");
        gameObject.GetComponent<Animator>().SetTrigger("StartTransparency0");

    }

    public void SetDefault()
    {
        gameObject.GetComponent<Animator>().SetTrigger("DefaultState");
    }
}
