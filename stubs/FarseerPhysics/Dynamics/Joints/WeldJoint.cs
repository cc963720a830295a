// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>Holds the two anchors together and keeps the bodies' angle to each other as it was when made.</summary>
    public class WeldJoint : Joint
    {
        private readonly float _referenceAngle;

        /// <param name="anchorA">Anchor on body A (local, unless <paramref name="useWorldCoordinates"/>).</param>
        /// <param name="anchorB">Anchor on body B (local, unless <paramref name="useWorldCoordinates"/>).</param>
        public WeldJoint(Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, bool useWorldCoordinates = false)
            : base(bodyA, bodyB)
        {
            LocalAnchorA = useWorldCoordinates ? bodyA.GetLocalPoint(anchorA) : anchorA;
            LocalAnchorB = useWorldCoordinates ? bodyB.GetLocalPoint(anchorB) : anchorB;
            _referenceAngle = bodyB.Rotation - bodyA.Rotation;
        }

        private Vector2 LocalAnchorA { get; set; }

        private Vector2 LocalAnchorB { get; set; }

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
            HoldAngle(BodyA, BodyB, _referenceAngle, 1f);
            return HoldTogether(BodyA, WorldAnchorA, BodyB, WorldAnchorB);
        }
    }
}
