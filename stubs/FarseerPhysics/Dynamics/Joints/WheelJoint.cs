// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>
    /// A wheel on an axle: holds the anchors together (the stand-in has no suspension). When the
    /// motor is on, body B turns at <see cref="MotorSpeed"/> relative to body A.
    /// </summary>
    public class WheelJoint : Joint
    {
        /// <param name="anchor">The axle point (local to body A, unless <paramref name="useWorldCoordinates"/>).</param>
        /// <param name="axis">Suspension direction; not used, as the stand-in has no suspension.</param>
        public WheelJoint(Body bodyA, Body bodyB, Vector2 anchor, Vector2 axis, bool useWorldCoordinates = false)
            : base(bodyA, bodyB)
        {
            Vector2 world = useWorldCoordinates ? anchor : bodyA.GetWorldPoint(anchor);
            LocalAnchorA = bodyA.GetLocalPoint(world);
            LocalAnchorB = bodyB.GetLocalPoint(world);
        }

        private Vector2 LocalAnchorA { get; set; }

        private Vector2 LocalAnchorB { get; set; }

        public bool MotorEnabled { get; set; }

        /// <summary>Radians per second of body B relative to body A.</summary>
        public float MotorSpeed { get; set; }

        /// <summary>The largest torque the motor applies.</summary>
        public float MaxMotorTorque { get; set; }

        /// <summary>Kept for the games; the stand-in has no suspension spring.</summary>
        public float Frequency { get; set; }

        /// <summary>Kept for the games; the stand-in has no suspension spring.</summary>
        public float DampingRatio { get; set; }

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
