// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>Holds a point of one body at a target point (such as the mouse) in the world.</summary>
    public class FixedMouseJoint : Joint
    {
        /// <param name="worldAnchor">The point of the body to hold, and the first target, in world coordinates.</param>
        public FixedMouseJoint(Body body, Vector2 worldAnchor)
            : base(body, null)
        {
            LocalAnchorA = body.GetLocalPoint(worldAnchor);
            WorldAnchorB = worldAnchor;
        }

        private Vector2 LocalAnchorA { get; set; }

        /// <summary>Kept for the games; the stand-in holds the point whatever the force.</summary>
        public float MaxForce { get; set; }

        public override Vector2 WorldAnchorA
        {
            get { return BodyA.GetWorldPoint(LocalAnchorA); }
            set { LocalAnchorA = BodyA.GetLocalPoint(value); }
        }

        /// <summary>The target point.</summary>
        public override Vector2 WorldAnchorB { get; set; }

        protected override Vector2 SolveStep(float dt)
        {
            return -HoldTogether(BodyA, WorldAnchorA, null, WorldAnchorB);
        }
    }
}
