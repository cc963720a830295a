// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>Keeps the anchors at most <see cref="MaxLength"/> apart (their distance when made, unless set).</summary>
    public class RopeJoint : Joint
    {
        /// <param name="anchorA">Anchor on body A (local, unless <paramref name="useWorldCoordinates"/>).</param>
        /// <param name="anchorB">Anchor on body B (local, unless <paramref name="useWorldCoordinates"/>).</param>
        public RopeJoint(Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, bool useWorldCoordinates = false)
            : base(bodyA, bodyB)
        {
            LocalAnchorA = useWorldCoordinates ? bodyA.GetLocalPoint(anchorA) : anchorA;
            LocalAnchorB = useWorldCoordinates ? bodyB.GetLocalPoint(anchorB) : anchorB;
            MaxLength = Vector2.Distance(WorldAnchorA, WorldAnchorB);
        }

        private Vector2 LocalAnchorA { get; set; }

        private Vector2 LocalAnchorB { get; set; }

        public float MaxLength { get; set; }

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
            return HoldDistance(BodyA, WorldAnchorA, BodyB, WorldAnchorB, 0f, MaxLength);
        }
    }
}
