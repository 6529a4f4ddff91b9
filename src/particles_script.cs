using UnityEngine;

/// <summary>
/// Registers itself as ProjectManager.particles and plays, stops and places its particle systems,
/// each found by the Particle_name that is its object's name.
/// </summary>
public class particles_script : MonoBehaviour {

    public ParticleSystem[] particles;

    void Awake()
    {
        ProjectManager.particles = this;
    }

    ParticleSystem Find(Particle_name p)
    {
        foreach (ParticleSystem ps in particles)
        {
            if (ps.gameObject.name == p.ToString())
            {
                return ps;
            }
        }
        return null;
    }

    public void Play(Particle_name p)
    {
        Find(p).Play();
    }

    public void Stop(Particle_name p)
    {
        Find(p).Stop();
    }

    public void PlayParticleAtPos(Vector2 pos, Particle_name p)
    {
        Find(p).transform.position = pos;
        Play(p);
    }
}
