using UnityEngine;
/// <summary>
/// Holds a call name and an analytics reference; the click handler is empty.
/// </summary>
public class GAMoreGames : MonoBehaviour {
    GoogleAnalyticsV4 obj;

    public string callName;
	// Use this for initialization
	void Start () {
	}

    public void OnClickedShowLog()
    {
    }
}
