/*
 * Registers itself with ProjectManager on Start, and when asked to play, moves itself under the
 * main camera and starts every assigned particle system.
 */
using UnityEngine;

public class Packet_Particle : MonoBehaviour {

	public ParticleSystem[]  particles  ;
	// Use this for initialization
	void Start () {

		ProjectManager.packetParticle = this;
	}
	

    public void PlayParticle()
    {
        Debug.Log("PlayParticle");
        // Parenting to the camera makes the effect follow the camera view from then on.
        gameObject.transform.SetParent(GameObject.Find("Main Camera").transform);

        foreach (ParticleSystem P in particles)
        {
            P.Play();
        }
    }
}
