/*
 * Sets this object's sprite to the single sprite sp, or to the next entry in setOfSprites.
 */
using UnityEngine;

public class ChangeSprite : MonoBehaviour {

    public Sprite sp;
    public Sprite[] setOfSprites;
	int current;
	// Use this for initialization
	void Start () {
	
	}

    public void Change()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = sp;
    }

	public void ChangeNextSprite()
	{
		// current starts at 0 and goes up by one on each call, so repeated calls walk through
		// setOfSprites in order.
		gameObject.GetComponent<SpriteRenderer>().sprite = setOfSprites[current];
		current += 1;
	}
}
