
/*
 * Lists the particle kinds the game uses, numbered 0 to 4.
 */
namespace SpaceEscape.Particles
{
    public enum ParticleTypes
    {
        PewPewPews,
        ScoreParticle,
        DebrisParticle,
        Clouds,
        IonCannonBeamParticle
    }
}
