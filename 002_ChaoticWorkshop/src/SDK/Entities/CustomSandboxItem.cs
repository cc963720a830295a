/*
 * A dynamic sandbox item with a small, bouncy circle collider that counts its collisions. The
 * constructor builds a circle of radius 0.375 and density 1 with restitution 0.65 and attaches
 * OnEntityCollision to the body. That handler increments BounceCount on every callback and returns
 * true, so Farseer keeps each contact.
 */
using ChaoticWorkshop.SDK.Graphics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;

namespace ChaoticWorkshop.SDK.Entities
{
    /// <summary>
    /// Custom Item.
    /// </summary>
    public class CustomSandboxItem : ChaoticBaseSandboxEntity
    {
        private PhysicsBodyType PhysicsBodyType { get; set; }

        /// <summary>
        /// Creates a new instance of the <see cref="CustomSandboxItem"/> class.
        /// </summary>
        /// <param name="level">Level instance.</param>
        public CustomSandboxItem(ChaoticBaseLevelScene level, Vector2 position) : base(level, position, true)
        {
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateCircle(PhysicsSimulation,
           0.375f, 1, FarseerPhysics.ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.65f;
            PhysicCollider.OnCollision += OnEntityCollision;
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            BounceCount++;
            float velocity = Acceleration.Length();
            return true;
        }

    }
}
