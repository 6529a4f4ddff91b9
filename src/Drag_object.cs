/*
 * Lets a tool be dragged with the pointer and snap back on release. Pressing shows the hint and
 * particle objects and, when both are set, enables the Marker and Cutter colliders. Releasing
 * returns the object to its start position and hides the hint and particle. It also turns those
 * colliders off again unless ProjectManager.collided is true, which Drag_Cutter_f sets on its
 * collision.
 */
using UnityEngine;

public class Drag_object : MonoBehaviour {
    public GameObject HintObject;
	public GameObject Partical;
    Vector2 offset;
    public string msg;
    public GameObject frame1;
    public GameObject Marker;
    public GameObject Cutter;
    float x, y, z;
    public float moveAway = 1.5f;
    float distance = 10;
    Vector3 initialPos = new Vector3(0, 0, 0);
    // Use this for initialization
    void Start () {
        initialPos = gameObject.transform.position;
    }

    void OnMouseDrag()
    {
		if(ProjectManager.MFX!=null){
			ProjectManager.PlaySound(SoundName.Drag_Drop);
		}
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance);
        Vector3 temp = Camera.main.ScreenToWorldPoint(mousePos);
        transform.position = new Vector2(temp.x + offset.x , temp.y + offset.y);
    }
    void OnMouseUp()
    {
        transform.position = initialPos;
        if (HintObject != null)
        {
            HintObject.SetActive(false);
        }
		if(Partical!=null)
        {
            Partical.SetActive(false);
        }
        if (!ProjectManager.collided)
        {
            if (Marker != null)
                Marker.GetComponent<BoxCollider2D>().enabled = false;
            if (Cutter != null)
                Cutter.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    void OnMouseDown()
    {
        // Adding moveAway to y raises the dragged position by that amount relative to where the
        // object was grabbed, so it stays 1.5 units higher by default throughout the drag.
        offset = new Vector2(gameObject.transform.position.x - Utility.getPositionVector2().x,
            gameObject.transform.position.y +moveAway - Utility.getPositionVector2().y);
        if (HintObject != null)
        {
            HintObject.SetActive(true);
        }
        if (Partical != null)
        {
            Partical.SetActive(true);
        }
        if (Marker != null&&Cutter!=null)
        {
            Marker.GetComponent<BoxCollider2D>().enabled = true;
            Cutter.GetComponent<BoxCollider2D>().enabled = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
		// Only an object whose msg is rod starts frame1's animation when clicked.
		if (Utility.isClicked_2D (GetComponent<PolygonCollider2D> ()) && msg == "rod")
        {
			frame1.GetComponent<Animator> ().enabled = true;
		}
	}
}
