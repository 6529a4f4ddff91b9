/*
 * Drives a downward cut. Pressing the object shows the first and blood layers. A collision swaps
 * Cutter_icon's sprite for Cutter's and sets ProjectManager.collided. Dragging then slides the
 * object straight down to the bottom, where the marker line and this packet give way to
 * Next_Packet.
 */
using UnityEngine;

public class Drag_Cutter_f : MonoBehaviour {
  
	public GameObject Cutter_icon;
	public GameObject Cutter;
	public GameObject Current_Packet;
	public GameObject Next_Packet;
	public GameObject Marker_line_Packet;
	public GameObject first_layer_Packet;
	public GameObject blood_layer_Packet;
	Vector2 offset;
	float x,y,z;
    public float moveAway = 1.5f;
	float distance=10;
	Vector3 initialPos=new Vector3 (0, 0, 0);
	// Use this for initialization
	void Start () {
		initialPos = gameObject.transform.position;

	}
	void OnMouseDrag(){
		ProjectManager.PlaySound (SoundName.skin_cut);
		Vector3 mousePos=new Vector3 (Input.mousePosition.x, Input.mousePosition.y,distance);
		Vector3 temp=Camera.main.ScreenToWorldPoint (mousePos);
		// Only y moves. Clamping between -3.38 and the current y lets it go down but never back
		// up: from y -1, a pointer target of -0.5 leaves it at -1.
		transform.position = new Vector2 (transform.position.x ,
			Mathf.Clamp(temp.y + offset.y, -3.38f, transform.position.y));
					
		// The exact comparison can match because Clamp returns the lower bound itself when the
		// target is below it.
		if (transform.position.y == -3.38f ){
			
			Cutter.GetComponent<SpriteRenderer> ().enabled = false;
			Marker_line_Packet.SetActive (false);
			ProjectManager.play_at_pos (Particle_name.Tools_Particle, new Vector2(-0.709f,-1.8f));
			Current_Packet.SetActive (false);
			Next_Packet.SetActive (true);
		}
	}

    void OnMouseDown()
    {
        offset = new Vector2(gameObject.transform.position.x - Utility.getPositionVector2().x, 
            gameObject.transform.position.y +moveAway- Utility.getPositionVector2().y );
		first_layer_Packet.SetActive (true);
		blood_layer_Packet.SetActive (true);
    }

    void OnMouseUp()
    {  }
	void OnCollisionEnter2D(Collision2D col){
		ProjectManager.collided = true;
		Cutter_icon.GetComponent<SpriteRenderer> ().enabled = false;
		Cutter.GetComponent<SpriteRenderer> ().enabled = true;
	}
}
