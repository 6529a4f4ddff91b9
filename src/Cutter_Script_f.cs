using UnityEngine;

public class Cutter_Script_f : MonoBehaviour {
	public GameObject Current_Packet;
	public GameObject Next_Packet;
	public GameObject Bone;
	public GameObject Plate;
	public GameObject Show_Bone;
	public GameObject Cut_Bone;
	public GameObject Cutter;
	/// <summary>
	/// Count is static and shared by all twelve cut segments; each segment "1" to "12" adds one on
	/// its first cut. It is reset when the stage starts.
	/// </summary>
	static float count=0;
	public string msg;
	bool isCut;

	// Use this for initialization
	void Start () {
		count = 0;
    }
	
	// Update is called once per frame
	void Update () {
		if (Utility.isClicked_2D (GetComponent<BoxCollider2D> ())) {
			if (msg == "cut_bone") {
				GameObject.Find ("AA").GetComponent<BoxCollider2D> ().enabled = true;
			}
		}
	}
	/// <summary>
	/// Each segment destroys its own DepthMask, revealing that part of the cut line.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col){
		ProjectManager.PlaySound (SoundName.Cutting_Bone);
		// A segment counts on its first cut only; the cut_bone step may be touched again.
		if (isCut) {
			return;
		}
		isCut = msg != "cut_bone";
		if (msg == "1") {
			Destroy (GameObject.Find ("DepthMask1"));
			count++;
		}
		if (msg == "2") {
			Destroy (GameObject.Find ("DepthMask2"));
			count++;
		}
		if (msg == "3") {
			Destroy (GameObject.Find ("DepthMask3"));
			count++;
		}
		if (msg == "4") {
			Destroy (GameObject.Find ("DepthMask4"));
			count++;
		}
		if (msg == "5") {
			Destroy (GameObject.Find ("DepthMask5"));
			count++;
		}
		if (msg == "6") {
			Destroy (GameObject.Find ("DepthMask6"));
			count++;
		}
		if (msg == "7") {
			Destroy (GameObject.Find ("DepthMask7"));
			count++;
		}
		if (msg == "8") {
			Destroy(GameObject.Find ("DepthMask8"));
			count++;
		}
		if (msg == "9") {
			Destroy(GameObject.Find ("DepthMask9"));
			count++;
		}
		if (msg == "10") {
			Destroy(GameObject.Find ("DepthMask10"));
			count++;
		}
		if (msg == "11") {
			Destroy(GameObject.Find ("DepthMask11"));
			count++;
		}
		if (msg == "12") {
			Destroy(GameObject.Find ("DepthMask12"));
			count++;
		}
		// Completion needs all twelve segments cut.
		if (count == 12) {
			ProjectManager.StopSound (SoundName.Cutting_Bone);
			Cutter.SetActive (false);
			Bone.SetActive (false);
			Cut_Bone.SetActive (true);
			Show_Bone.SetActive (true);
            Plate.GetComponent<Animator>().enabled = true;
            // Reset so a later pass of this stage starts counting from zero.
            count = 0;
		}
		if (msg == "cut_bone") {
			ProjectManager.PlaySound (SoundName.Drag_Drop);
			GameObject.Find("AA").GetComponent<SpriteRenderer> ().enabled = true;
			// AA_Anim has an empty body, so this delayed call has no effect.
			Invoke ("AA_Anim", 1.4f);
			Cut_Bone.SetActive (false);
			Plate.GetComponent<Animator> ().SetTrigger ("MoveTo");

		}
	}
	public void nextPacket(){
		ProjectManager.play_at_pos(Particle_name.Tools_Particle, new Vector2(0.35f, -4.1f));
		Next_Packet.SetActive (true);
		Current_Packet.SetActive (false);
	}
	 void AA_Anim()
	{
	}
}
