// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>
    /// A pin: holds the two anchors together. When the motor is on, body B turns at
    /// <see cref="MotorSpeed"/> relative to body A.
    /// </summary>
    public class RevoluteJoint : Joint
    {
        /// <param name="anchorA">Anchor on body A (local, unless <paramref name="useWorldCoordinates"/>).</param>
        /// <param name="anchorB">Anchor on body B (local, unless <paramref name="useWorldCoordinates"/>).</param>
        public RevoluteJoint(Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, bool useWorldCoordinates = false)
            : base(bodyA, bodyB)
        {
            LocalAnchorA = useWorldCoordinates ? bodyA.GetLocalPoint(anchorA) : anchorA;
            LocalAnchorB = useWorldCoordinates ? bodyB.GetLocalPoint(anchorB) : anchorB;
        }

        public Vector2 LocalAnchorA { get; set; }

        private Vector2 LocalAnchorB { get; set; }

        public bool MotorEnabled { get; set; }

        /// <summary>Radians per second of body B relative to body A.</summary>
        public float MotorSpeed { get; set; }

        /// <summary>The largest torque the motor applies.</summary>
        public float MaxMotorTorque { get; set; }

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
            if (MotorEnabled)
                DriveMotor(BodyA, BodyB, MotorSpeed, MaxMotorTorque, dt);
            return HoldTogether(BodyA, WorldAnchorA, BodyB, WorldAnchorB);
        }
    }
}
