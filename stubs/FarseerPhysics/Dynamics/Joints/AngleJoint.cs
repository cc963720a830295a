// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>Makes body B keep body A's rotation (and turn with it). It has no anchors of its own.</summary>
    public class AngleJoint : Joint
    {
        public AngleJoint(Body bodyA, Body bodyB)
            : base(bodyA, bodyB)
        {
        }

        /// <summary>0 holds the angle fully; up to 1 lets it give (only 1 - Softness of the error is corrected each step).</summary>
        public float Softness { get; set; }

        /// <summary>Body A's position; setting it is ignored.</summary>
        public override Vector2 WorldAnchorA
        {
            get { return BodyA.Position; }
            set { }
        }

        /// <summary>Body B's position; setting it is ignored.</summary>
        public override Vector2 WorldAnchorB
        {
            get { return BodyB.Position; }
            set { }
        }

        protected override Vector2 SolveStep(float dt)
        {
            HoldAngle(BodyA, BodyB, 0f, MathHelper.Clamp(1f - Softness, 0f, 1f));
            return Vector2.Zero;
        }
    }
}
