/// <summary>
/// Names of the particle systems held by particles_script; each matches its object's name.
/// </summary>
public enum Particle_name
{
    Ending_celebrations,
    Task_Complition,
    Tools_Particle,
}
