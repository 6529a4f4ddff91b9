/*
 * Runs a two-tool lung separation that reuses one icon. With msg tool, a collision shows Lung_S_T
 * and hides the icon, and clicking Lung_S_T animates the left lung. packet_tool then brings the
 * icon back and arms Lung_S_T1. With msg tool1, the next collision shows Lung_S_T1 and removes the
 * icon, and clicking it animates the right lung. packet_tool1 hides Lung_S_T1 and swaps
 * Current_Packet for Next_Packet.
 */
using UnityEngine;

public class Lung_Seprate_Script_f : MonoBehaviour {
	public GameObject Current_Packet;
	public GameObject Next_Packet;
	public GameObject Lung_S_T;
	public GameObject Lung_S_T1;
	public GameObject Lung_S_T_icon;
	public GameObject Left_lung;
	public GameObject right_lung;
	public GameObject andicator1;
	public GameObject andicator2;
	public string msg;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		if (Utility.isClicked_2D (GetComponent<BoxCollider2D> ())) {
			if (msg == "tool") {
				ProjectManager.PlaySound (SoundName.swipe);
				Left_lung.GetComponent<Animator> ().enabled = true;
				Lung_S_T.GetComponent<Animator> ().enabled = true;
				// Disabling the collider makes each tool clickable only once.
				Lung_S_T.GetComponent<BoxCollider2D> ().enabled = false;
			}
			if (msg == "tool1") {
				ProjectManager.PlaySound (SoundName.swipe);
				right_lung.GetComponent<Animator>().enabled=true;
				Lung_S_T1.GetComponent<Animator> ().enabled = true;
				Lung_S_T1.GetComponent<BoxCollider2D> ().enabled = false;
			}
		}
    }
	void OnCollisionEnter2D(Collision2D col){
		if (msg == "tool") {
			
			Lung_S_T.GetComponent<SpriteRenderer> ().enabled = true;
			andicator1.SetActive (false);
			// The icon is only hidden, not deactivated, because packet_tool shows it again for the
			// second tool.
			Lung_S_T_icon.GetComponent<BoxCollider2D> ().enabled = false;
			Lung_S_T_icon.GetComponent<SpriteRenderer> ().enabled = false;
		}
		if (msg == "tool1") {
			Lung_S_T1.GetComponent<SpriteRenderer> ().enabled = true;
			andicator2.SetActive (false);
			// Unlike the first tool, the icon is deactivated outright here.
			Lung_S_T_icon.SetActive (false);
		}
	}

	public void packet_tool(){
		ProjectManager.play_at_pos(Particle_name.Tools_Particle, new Vector2(0.35f, -4.1f));
		Lung_S_T.GetComponent<SpriteRenderer> ().enabled = false;
		Lung_S_T_icon.GetComponent<BoxCollider2D> ().enabled = true;
		Lung_S_T_icon.GetComponent<SpriteRenderer> ().enabled = true;
		Lung_S_T1.GetComponent<BoxCollider2D> ().enabled = true;
		andicator2.SetActive (true);
	}
	public void packet_tool1(){
		Lung_S_T1.GetComponent<BoxCollider2D> ().enabled = false;
		Lung_S_T1.GetComponent<SpriteRenderer> ().enabled = false;
		ProjectManager.play_at_pos(Particle_name.Tools_Particle, new Vector2(0.35f, -4.1f));
		Current_Packet.SetActive (false);
		Next_Packet.SetActive (true);

	}
}
