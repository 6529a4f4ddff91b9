/*
 * Runs a bone-placement step. bonePacket activates cut_bone_Icon, and a collision swaps that icon
 * for the cut_bone sprite and sends plate its MoveTo trigger. A click on this object's collider
 * enables cut_bone's collider and hides the object named andicator3. ForNextPacket ends the step
 * with a particle and swaps Current_Packet for Next_Packet.
 */
using UnityEngine;

public class Bone_Connection_script_f : MonoBehaviour {
	public GameObject Current_Packet;
	public GameObject Next_Packet;
	public GameObject cut_bone;
	public GameObject plate;
	public GameObject cut_bone_Icon;
    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update() {
        if (Utility.isClicked_2D(GetComponent<BoxCollider2D>()))
        {
            if (cut_bone.gameObject != null)
            {
                cut_bone.GetComponent<BoxCollider2D>().enabled = true;
            }
            if (GameObject.Find("andicator3") != null)
            {
                GameObject.Find("andicator3").SetActive(false);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
			cut_bone.GetComponent<SpriteRenderer>().enabled = true;
			cut_bone_Icon.GetComponent<SpriteRenderer>().enabled = false;
			// Turned off here so cut_bone stays inert until the next click in Update turns it back
			// on.
			cut_bone.GetComponent<BoxCollider2D>().enabled = false;
			plate.GetComponent<Animator>().SetTrigger("MoveTo");
			ProjectManager.PlaySound(SoundName.swipe);
    }
	
	public void ForNextPacket(){
		ProjectManager.play_at_pos(Particle_name.Tools_Particle, new Vector2(0.35f, -4.1f));
		Next_Packet.SetActive (true);
		Current_Packet.SetActive (false);
	 }


	public void bonePacket()
	{
			cut_bone_Icon.SetActive (true);
	}
}
