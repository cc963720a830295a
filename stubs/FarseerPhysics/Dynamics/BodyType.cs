// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Static bodies never move; kinematic bodies move only by their velocity; dynamic bodies also
    /// feel gravity, forces and contacts.
    /// </summary>
    public enum BodyType
    {
        Static,
        Kinematic,
        Dynamic,
    }
}
