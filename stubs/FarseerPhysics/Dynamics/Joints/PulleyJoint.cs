// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>
    /// A rope from body A over a fixed point, and from body B over another: the length on A's
    /// side plus <see cref="Ratio"/> times the length on B's side stays as it was when made.
    /// </summary>
    public class PulleyJoint : Joint
    {
        private readonly float _constant;

        /// <param name="anchorA">Anchor on body A (local, unless <paramref name="useWorldCoordinates"/>).</param>
        /// <param name="anchorB">Anchor on body B (local, unless <paramref name="useWorldCoordinates"/>).</param>
        /// <param name="worldAnchorA">The fixed point A's rope runs over, in world coordinates.</param>
        /// <param name="worldAnchorB">The fixed point B's rope runs over, in world coordinates.</param>
        public PulleyJoint(Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, Vector2 worldAnchorA, Vector2 worldAnchorB, float ratio, bool useWorldCoordinates = false)
            : base(bodyA, bodyB)
        {
            LocalAnchorA = useWorldCoordinates ? bodyA.GetLocalPoint(anchorA) : anchorA;
            LocalAnchorB = useWorldCoordinates ? bodyB.GetLocalPoint(anchorB) : anchorB;
            GroundAnchorA = worldAnchorA;
            GroundAnchorB = worldAnchorB;
            Ratio = ratio;
            _constant = Vector2.Distance(WorldAnchorA, GroundAnchorA) + Ratio * Vector2.Distance(WorldAnchorB, GroundAnchorB);
        }

        private Vector2 LocalAnchorA { get; set; }

        private Vector2 LocalAnchorB { get; set; }

        private Vector2 GroundAnchorA { get; set; }

        private Vector2 GroundAnchorB { get; set; }

        private float Ratio { get; set; }

        public override Vector2 WorldAnchorA
        {
            get { return BodyA.GetWorldPoint(LocalAnchorA); }
            set { LocalAnchorA = BodyA.GetLocalPoint(value); }
        }

        public override Vector2 WorldAnchorB
        {
            get { return BodyB.GetWorldPoint(LocalAnchorB); }
            set { LocalAnchorB = BodyB.GetLocalPoint(value); }
        }

        protected override Vector2 SolveStep(float dt)
        {
            Vector2 ropeA = WorldAnchorA - GroundAnchorA;
            Vector2 ropeB = WorldAnchorB - GroundAnchorB;
            float lengthA = ropeA.Length();
            float lengthB = ropeB.Length();
            float invA = BodyA.InvMass;
            float invB = BodyB.InvMass;
            float k = invA + Ratio * Ratio * invB;
            if (lengthA < 1e-6f || lengthB < 1e-6f || k <= 0f)
                return Vector2.Zero;

            Vector2 uA = ropeA / lengthA;
            Vector2 uB = ropeB / lengthB;
            float error = lengthA + Ratio * lengthB - _constant;
            BodyA.Position -= uA * (error * invA / k);
            BodyB.Position -= uB * (error * Ratio * invB / k);

            float speed = Vector2.Dot(BodyA.LinearVelocity, uA) + Ratio * Vector2.Dot(BodyB.LinearVelocity, uB);
            float j = -speed / k;
            if (invA > 0f)
                BodyA.LinearVelocity += uA * (j * invA);
            if (invB > 0f)
                BodyB.LinearVelocity += uB * (j * Ratio * invB);
            return uB * (j * Ratio);
        }
    }
}
