/*
 * Saves the renderer's own sorting layer and order at Start, then lets callers switch between
 * those saved values and the configured layer and order, applying the configured ones at once when
 * OnStartSet is true.
 */
using UnityEngine;

public class SetSortingLayer : MonoBehaviour {

    public int sortingOrder;
    public string layer;

	private int currentSortingOrder;
	private string currentLayer;
	public bool OnStartSet;
	// Use this for initialization
	void Start () {

        // These are captured before OnStartSet applies the configured values, so ReSetSorting
        // returns to the original ones.
        currentLayer = gameObject.GetComponent<Renderer>().sortingLayerName;
        currentSortingOrder = gameObject.GetComponent<Renderer>().sortingOrder;

        if (OnStartSet)
        {
            gameObject.GetComponent<Renderer>().sortingLayerName = layer;
            gameObject.GetComponent<Renderer>().sortingOrder = sortingOrder;
        }
	}
	public void SetSorting()
    {
        gameObject.GetComponent<Renderer>().sortingLayerName = layer;
        gameObject.GetComponent<Renderer>().sortingOrder = sortingOrder;
    }
	public void ReSetSorting()
	{
		gameObject.GetComponent<Renderer>().sortingLayerName = currentLayer;
		gameObject.GetComponent<Renderer>().sortingOrder = currentSortingOrder;
	}

}
