// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Raised when two fixtures start to overlap; <paramref name="fixtureA"/> belongs to the body
    /// whose handler is called. Returning false cancels the contact until they separate.
    /// </summary>
    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

    /// <summary>Raised when two fixtures that overlapped no longer do.</summary>
    public delegate void OnSeparationEventHandler(Fixture fixtureA, Fixture fixtureB);

    /// <summary>Raised after each step for every solid contact of the fixture.</summary>
    public delegate void AfterCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact, ContactVelocityConstraint impulse);

    /// <summary>Raised after each step for every solid contact in the world.</summary>
    public delegate void PostSolveDelegate(Contact contact, ContactVelocityConstraint impulse);

    /// <summary>
    /// Called for each fixture a ray hits. Return -1 to ignore the fixture, 0 to stop the ray,
    /// or a fraction to clip the ray there (1 goes on to the full length).
    /// </summary>
    public delegate float RayCastCallback(Fixture fixture, Vector2 point, Vector2 normal, float fraction);
}
