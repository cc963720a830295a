// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using FarseerPhysics.Common.ConvexHull;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Contacts
{
    /// <summary>Two fixtures of different bodies that overlap.</summary>
    public class Contact
    {
        internal Contact(Fixture fixtureA, Fixture fixtureB)
        {
            FixtureA = fixtureA;
            FixtureB = fixtureB;
            Enabled = true;
        }

        public Fixture FixtureA { get; private set; }

        public Fixture FixtureB { get; private set; }

        /// <summary>The touching point and normal (from fixture A to fixture B), in world coordinates.</summary>
        public Manifold Manifold;

        /// <summary>False once a collision handler cancelled the contact: the fixtures then pass through each other.</summary>
        public bool Enabled { get; set; }

        /// <summary>The speed at which the surface of the contact moves (a conveyor), along the tangent (normal.Y, -normal.X).</summary>
        public float TangentSpeed { get; set; }

        /// <summary>How far the fixtures overlap along the normal.</summary>
        internal float Depth;

        /// <summary>Set while the world updates its contacts, for those still overlapping.</summary>
        internal bool Found;

        internal Vector2 Normal
        {
            get { return Manifold.LocalNormal; }
        }
    }
}
