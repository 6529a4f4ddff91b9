/*
 * Holds one indicator, registered with ProjectManager as ind, and turns the object and its
 * SpriteRenderer on or off together.
 */
using UnityEngine;

public class AfterAnimOnIndicator4 : MonoBehaviour
{
	// Use this for initialization
    public GameObject Indicator;
	void Start () {
        ProjectManager.ind = this;
	}

    public void OnIndicator()
    {
        if (Indicator != null)
        {
            Indicator.SetActive(true);
            // Setting both keeps the indicator visible even if its renderer was disabled
            // separately before.
            Indicator.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    public void OffIndicator()
    {
        if (Indicator != null)
        {
            Indicator.SetActive(false);
            Indicator.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
