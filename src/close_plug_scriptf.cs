/*
 * Handles closing. Clicking the object with msg plug_1 shows the skin layer. The plugs then close
 * in order 4, 3, 2: each click deactivates its plug, activates the next lower one and moves the
 * indicator along. A collision hides plug_1, shows skin-open-tool and sends isMove to plate.
 * next_packet swaps Current_Packet for Next_Packet.
 */
using UnityEngine;
public class Close_Plug_scriptf : MonoBehaviour {
	public GameObject Plug4;
	public GameObject Plug3;
	public GameObject Plug2;
	public GameObject Plug1;
	public GameObject Next_Packet;
	public GameObject Current_Packet;
	public GameObject Skin_layer;
	public GameObject First_layer;
	public GameObject Indicator4;
	public GameObject Indicator7;
	public GameObject Indicator8;
	public string msg;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Utility.isClicked_2D (GetComponent<BoxCollider2D> ())) {
			if (msg == "plug_1") {
				Skin_layer.SetActive (true);
				First_layer.GetComponent<SpriteRenderer> ().enabled = false;
				ProjectManager.PlaySound (SoundName.plug_tab);

			}
			if (msg == "plug2") {
				Indicator8.SetActive (false);
				ProjectManager.PlaySound (SoundName.plug);
				// The particle x moves from 0.8 at plug4 through 0.6 at plug3 to 0.35 here.
				ProjectManager.play_at_pos(Particle_name.Tools_Particle, new Vector2(0.35f, -1.5f));
				Plug2.SetActive (false);
				Plug1.SetActive (true);
			}
			if (msg == "plug3") {
				ProjectManager.PlaySound (SoundName.plug);
				ProjectManager.play_at_pos(Particle_name.Tools_Particle, new Vector2(0.6f, -1.5f));
				Indicator7.SetActive (false);
				Indicator8.SetActive (true);
				Plug3.SetActive (false);
				Plug2.SetActive (true);
			}
			if (msg == "plug4") {
				// Indicator7 takes Indicator4's sprite before it appears, so the marker keeps its
				// look as it moves to the next plug.
				Indicator7.GetComponent<SpriteRenderer>().sprite = Indicator4.GetComponent<SpriteRenderer>().sprite;
				Indicator4.SetActive (false);
				Plug4.SetActive (false);
				Plug3.SetActive (true);
				Indicator7.SetActive (true);
				ProjectManager.PlaySound (SoundName.plug);
				ProjectManager.play_at_pos(Particle_name.Tools_Particle, new Vector2(0.8f, -1.5f));
			}

		}
	}

    public void OnCollisionEnter2D(Collision2D col)
    {
        // These objects are found by name on each collision, so objects named plug_1,
        // skin-open-tool and plate must be active in the scene for GameObject.Find to return them.
        GameObject.Find("plug_1").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("plug_1").GetComponent<BoxCollider2D>().enabled = false;
        GameObject.Find("skin-open-tool").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("plate").GetComponent<Animator>().SetTrigger("isMove");
    }
    public void next_packet()
    {
		ProjectManager.play_at_pos (Particle_name.Tools_Particle, new Vector2 (0.35f, -4.1f));
		Next_Packet.SetActive (true);
		Current_Packet.SetActive (false);
    }
}
