/*
 * Holds game-wide state as static fields, plus shortcuts to shared particle, sound and
 * component-toggling helpers. The particle and sound wrappers forward to the objects stored in
 * particles and MFX, and do nothing until those fields are assigned. The EnableDisable helpers
 * look up a component on a GameObject and switch its enabled flag only if that component exists.
 * Missing components are skipped without error.
 */
using UnityEngine;

public class ProjectManager {
    public static bool collided;
    public static bool isFromGamePlay;
    public static int itemIndex;
    public static bool wiresClickable;

    public static ChangeLips changeLips;
    public static AfterAnimOnIndicator4 ind;
    public static particles_script particles;
    public static SceneLoader sceneLoader;
    public static SoundManager MFX;
    public static ActivateNextIcon activateNextIcon;
    public static CompletionParticle complParticle;
    public static Packet_Particle packetParticle;
    public static Indicator indicator;
    public static bottleDraging drag;
    public static bottleDraging dragAsf;
    public static ActiveThisInScene activeInScene;
    /// <summary>
    /// Starts at 1 rather than the default 0.
    /// </summary>
    public static int characterIndex = 1;
    /// <summary>
    /// Forwards to particles.Play, and is skipped when particles has not been set.
    /// </summary>
    public static void playparticles (Particle_name p)
    {
        if (particles != null)
        {
            particles.Play(p);
        }
    }
	
	public static void stopparticles (Particle_name p)
	{
		if (particles != null)
        {
			particles.Stop(p);
		}
	}
	
	/// <summary>
	/// The wrapper takes the particle first, but PlayParticleAtPos expects the position first.
	/// </summary>
	public static void play_at_pos (Particle_name p, Vector2 pos)
	{
		if (particles != null)
        {
			particles.PlayParticleAtPos(pos, p);
		}
	}

    /// <summary>
    /// Arguments are reordered for MFX.Play, which takes the delay before the loop flag.
    /// </summary>
    public static void PlaySound(SoundName nameOfSound, bool loop=false, float delay=0.0f)
    {
		if(MFX != null)
        {
            MFX.Play(nameOfSound, delay, loop);
		}
	}

    public static void StopSound(SoundName nameOfSound)
    {
        if (MFX != null)
        {
            MFX.Stop(nameOfSound);
        }
    }
    /// <summary>
    /// Checks obj for null and toggles the tk2dButton together with the 3D BoxCollider, not a
    /// BoxCollider2D.
    /// </summary>
    public static void EnableDisableButtonFunctionality(GameObject obj, bool value)
    {
        if (obj!=null && obj.GetComponent<tk2dButton>() != null)
        {
            obj.GetComponent<tk2dButton>().enabled = value;
        }
        if (obj != null)
        {
            EnableDisableBoxCollider(obj, value);
        }
    }

    /// <summary>
    /// Drag objects use BoxCollider2D, so this pairs the bottleDraging toggle with the 2D collider.
    /// </summary>
    public static void EnableDisableDrag(GameObject obj, bool value)
    {
        if (obj!=null)
        {
            if (obj.GetComponent<bottleDraging>() != null)
            {
                obj.GetComponent<bottleDraging>().enabled = value;               
            }
            EnableDisableBoxCollider2D(obj, value);
        }
    }

    /// <summary>
    /// Expects obj to be non-null, because it calls GetComponent without a check.
    /// </summary>
    public static void EnableDisableBoxCollider(GameObject obj, bool value)
    {
        if (obj.GetComponent<BoxCollider>() != null)
        {
            obj.GetComponent<BoxCollider>().enabled=value;
        }
    }

    public static void EnableDisableBoxCollider2D(GameObject obj, bool value)
    {
        if (obj.GetComponent<BoxCollider2D>() != null)
        {
            obj.GetComponent<BoxCollider2D>().enabled = value;
        }
    }

    public static void EnableDisableSpriteRenderer(GameObject obj, bool value)
    {
        if (obj.GetComponent<SpriteRenderer>() != null)
        {
            obj.GetComponent<SpriteRenderer>().enabled = value;
        }
    }

    public static void EnableDisableMeshRenderer(GameObject obj, bool value)
    {
        if (obj.GetComponent<MeshRenderer>() != null)
        {
            obj.GetComponent<MeshRenderer>().enabled = value;
        }
    }

    public static void EnableDisableAnimator(GameObject obj, bool value)
    {
        if (obj.GetComponent<Animator>() != null)
        {
            obj.GetComponent<Animator>().enabled = value;
        }
    }
	
	/// <summary>
	/// Any nonzero stored value counts as purchased. If the key is missing, GetInt returns 0, which
	/// gives false.
	/// </summary>
	public static bool isRemoveAdsPurchased ()
	{
		if (PlayerPrefs.GetInt ("RemoveAds") == 0)
        {
			return false;
		}
		else
        {
			return true;
		}
	}
}
