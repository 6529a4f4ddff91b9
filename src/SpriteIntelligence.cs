/*
 * Every frame, copies the parent SpriteRenderer's state to the listed children. When the parent
 * renderer is enabled each child gets ifParentSpriteisTrue, otherwise ifParentSpriteisFalse.
 */
using UnityEngine;

public class SpriteIntelligence : MonoBehaviour {

    public GameObject[] childs;

    public bool ifParentSpriteisTrue;

    public bool ifParentSpriteisFalse;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (gameObject != null)
        {
            // Each child needs a SpriteRenderer, and because the flags are reapplied every frame,
            // changes other scripts make to these children last at most one frame.
            if (gameObject.GetComponent<SpriteRenderer>().enabled)
            {
                foreach (GameObject s in childs)
                {
                    s.GetComponent<SpriteRenderer>().enabled = ifParentSpriteisTrue;
                }
            }
            else
            {
                foreach (GameObject s in childs)
                {
                    s.GetComponent<SpriteRenderer>().enabled = ifParentSpriteisFalse;
                }
            }
        }
	}
}
