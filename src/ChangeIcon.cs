/*
 * Swaps a tool's sprite between its original and spriteToChange while the tool is in use, and
 * switches the matching indicators, sounds, laser sprite or spray particle with it. Start records
 * the original sprite and collider size and offset, and each Change or On method has a Retain or
 * Off partner that restores them. These methods are private and take no arguments, so from outside
 * the class only name-based calls such as SendMessage or animation events can reach them.
 */
using UnityEngine;

public class ChangeIcon : MonoBehaviour
{
    public Sprite spriteToChange;
    private Sprite currentSprite;
    /// <summary>
    /// These are captured in Start so that RetainSprite can put the collider back after
    /// ChangeSprite resizes it.
    /// </summary>
    Vector2 currentSize, currentOffset;
    public GameObject indicator;

    public bool indicators;
    public GameObject[] Indicators;
    public GameObject sprayParticle;

    void Start()
    {
        // Plays the tools particle once, at this object's position, when it first appears.
        ProjectManager.play_at_pos(Particle_name.Tools_Particle, gameObject.transform.position);

        currentSprite = gameObject.GetComponent<SpriteRenderer>().sprite;

        currentSize = gameObject.GetComponent<BoxCollider2D>().size;
        currentOffset = gameObject.GetComponent<BoxCollider2D>().offset;
    }

    void ChangeSprite()
    {
        CSprite();

        // While the changed sprite is shown, the collider is fixed at 1 by 5 with offset (.18,
        // 1.65).
        gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1, 5);
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(.18f, 1.65f);

        indicator.GetComponent<SpriteRenderer>().enabled = true;
    }

    void RetainSprite()
    {
        RSprite();

        indicator.GetComponent<SpriteRenderer>().enabled = false;

        gameObject.GetComponent<BoxCollider2D>().size = currentSize;
        gameObject.GetComponent<BoxCollider2D>().offset = currentOffset;
    }

    /// <summary>
    /// Works like ChangeSprite but leaves the collider alone.
    /// </summary>
    void ChangeSpriteCotton()
    {
        CSprite();

        indicator.GetComponent<SpriteRenderer>().enabled = true;
    }

    void RetainSpriteCotton()
    {
        RSprite();

        indicator.GetComponent<SpriteRenderer>().enabled = false;
    }

    void OnLaserAnimation()
    {
        ProjectManager.PlaySound(SoundName.laser_attack, true, 0);
        CSprite();
        OnIndicators(true);
        // The LaserAnimation object is looked up by name on every call, so it must be active for
        // Find to return it.
        GameObject.Find("LaserAnimation").GetComponent<SpriteRenderer>().enabled = true;
    }

    void OffLaserAnimation()
    {
        ProjectManager.StopSound(SoundName.laser_attack);
        RSprite();
        OnIndicators(false);
        GameObject.Find("LaserAnimation").GetComponent<SpriteRenderer>().enabled = false;
    }

    void OnSprayParticle()
    {
        ProjectManager.PlaySound(SoundName.spray, true, 0);
        CSprite();
        OnIndicators(true);
        sprayParticle.SetActive(true);
    }

    void OffSprayParticle()
    {
        ProjectManager.StopSound(SoundName.spray);
        RSprite();
        OnIndicators(false);
        sprayParticle.SetActive(false);
    }

    void CSprite()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = spriteToChange;
    }

    void RSprite()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = currentSprite;
    }

    /// <summary>
    /// Null slots in Indicators are skipped, so the array may hold empty entries.
    /// </summary>
    void OnIndicators(bool value)
    {
        foreach (GameObject g in Indicators)
        {
            if (g != null)
            {
                g.GetComponent<SpriteRenderer>().enabled = value;
            }
        }
    }
}
