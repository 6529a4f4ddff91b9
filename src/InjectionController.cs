/*
 * Drives two tool animations. Each one plays a sound, hides the indicator, shows the injection
 * layer, removes the injection icon and starts a timed coroutine that ends by activating the next
 * icon. StartAnimationLayer slides the layer away after 2 s and swaps this object's sprite.
 * StartTubeAnimation slides TubeAnim away and fades the drop and suck layer in six steps through
 * OneToZero, tinted with the colour channels captured in Start.
 */
using UnityEngine;
using System.Collections;

public class InjectionController : MonoBehaviour {

	public GameObject injectionLayer;
	public Sprite sp;

	/// <summary>
	/// The r, g and b values are read from this object's sprite in Start; a is then overwritten
	/// with the drop's alpha on each fade step.
	/// </summary>
	float a, r, g, b;

	float decreaseAlphaBy = 0.2f;

	void Start () 
	{
		r = gameObject.GetComponent<SpriteRenderer>().color.r;
		g = gameObject.GetComponent<SpriteRenderer>().color.g;
		b = gameObject.GetComponent<SpriteRenderer>().color.b;
		
		a = gameObject.GetComponent<SpriteRenderer>().color.a;
	}

	void ShowIndicator()
	{
		ProjectManager.indicator.OnIndicator ();
	}

	void HideIndicator ()
	{
		ProjectManager.indicator.OffIndicator ();
	}
	
	void StartAnimationLayer ()
	{
		ProjectManager.PlaySound(SoundName.injection, false, 0);
		HideIndicator ();
		injectionLayer.SetActive (true);
		Destroy (GameObject.Find ("injection icon"));
		StartCoroutine (Wait ());
	}
	
	void StartTubeAnimation ()
	{
		ProjectManager.PlaySound(SoundName.tube, false, 0);
		HideIndicator ();
		injectionLayer.SetActive (true);

		Destroy (GameObject.Find ("injection icon"));
		StartCoroutine (WaitForTube ());
	}
	
	
	/// <summary>
	/// There is a 1 s pause, then six fade steps 0.18 s apart while TubeAnim slides out over 1 s,
	/// so the next icon activates about 2.08 s after the start.
	/// </summary>
	IEnumerator WaitForTube ()
	{
		yield return new WaitForSeconds (1f);
		iTween.MoveTo (GameObject.Find ("TubeAnim"), new Vector2 (20f, 0.439f), 1f);
		OneToZero ();
		yield return new WaitForSeconds (0.18f);
		OneToZero ();
		yield return new WaitForSeconds (0.18f);
		OneToZero ();
		yield return new WaitForSeconds (0.18f);
		OneToZero ();
		yield return new WaitForSeconds (0.18f);
		OneToZero ();
		yield return new WaitForSeconds (0.18f);
		OneToZero ();
		yield return new WaitForSeconds (0.18f);
		ProjectManager.activateNextIcon.Activate ();
	}

	public void OneToZero ()
	{
		// A drop that was not opaque is gone before the last step, and the suck layer with it.
		if (GameObject.Find ("drop") == null)
		{
			return;
		}
		if(GameObject.Find("drop").GetComponent<SpriteRenderer>()!=null)
		{
			// From an opaque drop, alpha falls 1, 0.8, 0.6, 0.4, 0.2, then about 0 across the
			// steps; if the drop has no renderer, a keeps its previous value.
			a = GameObject.Find("drop").GetComponent<SpriteRenderer>().color.a;
			GameObject.Find("drop").GetComponent<SpriteRenderer>().color = new Color(r, g, b, a - decreaseAlphaBy);
		}
		// The suck layer takes the drop's new alpha, but uses this object's r, g and b rather than
		// its own.
		GameObject.Find ("suckLayer").GetComponent<SpriteRenderer>().color = new Color(r, g, b, a - decreaseAlphaBy);

		if(GameObject.Find("drop").GetComponent<SpriteRenderer>()!=null)
		{
			if (GameObject.Find ("drop").GetComponent<SpriteRenderer>().color.a <= 0) 
			{
				Destroy (GameObject.Find ("drop"));
				Destroy (GameObject.Find ("suckLayer"));
			}
		}
		
	}

	
	/// <summary>
	/// The layer slides out over 1 s, and the 1.2 s wait lets that slide finish before the layer is
	/// destroyed.
	/// </summary>
	IEnumerator Wait ()
	{
		yield return new WaitForSeconds (2f);
		iTween.MoveTo (injectionLayer, new Vector2 (20f, 0.439f), 1f);
		GetComponent<SpriteRenderer> ().sprite = sp;
		yield return new WaitForSeconds (1.2f);
		Destroy (injectionLayer);
		ProjectManager.activateNextIcon.Activate ();
	}
	
}
