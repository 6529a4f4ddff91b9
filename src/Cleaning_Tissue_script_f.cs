/*
 * Fades itemAssistance out one wipe at a time. Each collision lowers the sprite's alpha by
 * alphaIncreaseBy and keeps its starting red, green and blue. Once alpha is near zero, the blood
 * layer and Current_Packet are hidden and Next_Packet is shown.
 */
using UnityEngine;

public class Cleaning_Tissue_script_f : MonoBehaviour
{
    private float r, g, b;
    public float alphaIncreaseBy = 0.2f;
    /// <summary>
    /// Static, so every instance shares one fade level; each Start with an itemAssistance resets it
    /// to that sprite's alpha.
    /// </summary>
    static float alpha;
    public GameObject itemAssistance;
    public GameObject Current_Packet;
    public GameObject Next_Packet;
    public GameObject Blood_layer;

    // Use this for initialization
    void Start()
    {
        if (itemAssistance != null)
        {
            alpha = itemAssistance.GetComponent<SpriteRenderer>().color.a;
            r = itemAssistance.GetComponent<SpriteRenderer>().color.r;
            g = itemAssistance.GetComponent<SpriteRenderer>().color.g;
            b = itemAssistance.GetComponent<SpriteRenderer>().color.b;

        }
    }
    void OnCollisionEnter2D(Collision2D col)
    {

        Debug.Log("Tissue");
		ProjectManager.PlaySound (SoundName.wipping);
        if (alpha != 0)
        {
            alpha -= alphaIncreaseBy;
            itemAssistance.GetComponent<SpriteRenderer>().color =
                 new Color(r, g, b, alpha);
        }
        // Float steps may land just below or above zero (five steps of 0.2 leave about 3e-8), so
        // anything below 0.01 counts as wiped clean.
        if (alpha <= 0.01f)
        {
            ProjectManager.play_at_pos(Particle_name.Tools_Particle, new Vector2(0.35f, -4.1f));
			Current_Packet.SetActive (false);
			Next_Packet.SetActive (true);
			Blood_layer.SetActive (false);
        }

    }
}
