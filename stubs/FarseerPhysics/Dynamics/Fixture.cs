// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System.Collections.Generic;
using FarseerPhysics.Collision;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics.Contacts;

namespace FarseerPhysics.Dynamics
{
    /// <summary>A shape attached to a body, with its collision settings.</summary>
    public class Fixture
    {
        internal Fixture(Body body, Shape shape)
        {
            Body = body;
            Shape = shape;
            Friction = 0.2f;
            CollisionCategories = Category.Cat1;
            CollidesWith = Category.All;
        }

        public Body Body { get; private set; }

        public Shape Shape { get; private set; }

        /// <summary>A sensor reports overlaps but never pushes or is pushed.</summary>
        public bool IsSensor { get; set; }

        /// <summary>Friction along a contact; two fixtures mix theirs as the square root of the product.</summary>
        internal float Friction { get; set; }

        /// <summary>How much of a contact's approach speed comes back as a bounce (the larger of the two fixtures').</summary>
        internal float Restitution { get; set; }

        internal Category CollisionCategories { get; set; }

        internal Category CollidesWith { get; set; }

        /// <summary>Kept for the games; the stand-in has no continuous collision.</summary>
        public Category IgnoreCCDWith { get; set; }

        /// <summary>Raised after each step for every solid contact of this fixture.</summary>
        public event AfterCollisionEventHandler AfterCollision;

        /// <summary>True when each fixture's category is accepted by the other.</summary>
        internal bool ShouldCollide(Fixture other)
        {
            return (CollidesWith & other.CollisionCategories) != 0
                && (other.CollidesWith & CollisionCategories) != 0;
        }

        /// <summary>The simple world-space pieces of this fixture, at its body's current place.</summary>
        internal List<ShapePart> GetParts()
        {
            List<ShapePart> parts = new List<ShapePart>();
            Shape.AddParts(Body.GetTransform(), parts);
            return parts;
        }

        internal void RaiseAfterCollision(Fixture other, Contact contact, ContactVelocityConstraint impulse)
        {
            AfterCollisionEventHandler handler = AfterCollision;
            if (handler != null)
                handler(this, other, contact, impulse);
        }
    }
}
