// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>
    /// Ties two bodies together. Each step, after the bodies have moved, an enabled joint in the
    /// world moves them back (shared by inverse mass, so only dynamic bodies move; pins also turn
    /// them) and drops the velocity that pulled them apart. A joint whose reaction force passes
    /// <see cref="Breakpoint"/> is removed from the world.
    /// </summary>
    public abstract class Joint
    {
        private Vector2 _lastImpulse;

        protected Joint(Body bodyA, Body bodyB)
        {
            BodyA = bodyA;
            BodyB = bodyB;
            Enabled = true;
            Breakpoint = float.MaxValue;
        }

        internal Body BodyA { get; private set; }

        /// <summary>Null for a joint that holds one body to a point.</summary>
        internal Body BodyB { get; private set; }

        public bool Enabled { get; set; }

        /// <summary>When false (the default) the two bodies do not collide with each other.</summary>
        public bool CollideConnected { get; set; }

        /// <summary>Reaction force above which the joint breaks.</summary>
        public float Breakpoint { get; set; }

        /// <summary>Body A's anchor in world coordinates.</summary>
        public abstract Vector2 WorldAnchorA { get; set; }

        /// <summary>Body B's anchor in world coordinates.</summary>
        public abstract Vector2 WorldAnchorB { get; set; }

        /// <summary>The impulse the joint applied to body B in the last step, times <paramref name="invDt"/>.</summary>
        public Vector2 GetReactionForce(float invDt)
        {
            return _lastImpulse * invDt;
        }

        /// <summary>Applies the joint's effect for one step.</summary>
        internal void Solve(float dt)
        {
            _lastImpulse = SolveStep(dt);
        }

        /// <summary>Applies the joint's effect and returns the linear impulse applied to body B.</summary>
        protected abstract Vector2 SolveStep(float dt);

        /// <summary>
        /// Moves (and turns) the bodies so the two world points meet, and makes the points move
        /// together: the impulse at the points is shared by the bodies' inverse masses and
        /// inertias, as a pin does.
        /// </summary>
        protected static Vector2 HoldTogether(Body bodyA, Vector2 pointA, Body bodyB, Vector2 pointB)
        {
            float mA = InvMass(bodyA), mB = InvMass(bodyB);
            float iA = InvInertia(bodyA), iB = InvInertia(bodyB);
            Vector2 rA = bodyA == null ? Vector2.Zero : pointA - bodyA.Position;
            Vector2 rB = bodyB == null ? Vector2.Zero : pointB - bodyB.Position;
            float k11 = mA + mB + iA * rA.Y * rA.Y + iB * rB.Y * rB.Y;
            float k12 = -iA * rA.X * rA.Y - iB * rB.X * rB.Y;
            float k22 = mA + mB + iA * rA.X * rA.X + iB * rB.X * rB.X;
            float det = k11 * k22 - k12 * k12;
            if (det <= 1e-9f)
                return Vector2.Zero;

            Vector2 dv = PointVelocity(bodyB, rB) - PointVelocity(bodyA, rA);
            Vector2 impulse = -new Vector2(k22 * dv.X - k12 * dv.Y, k11 * dv.Y - k12 * dv.X) / det;
            Vector2 gap = pointB - pointA;
            Vector2 shift = -new Vector2(k22 * gap.X - k12 * gap.Y, k11 * gap.Y - k12 * gap.X) / det;
            if (mA > 0f)
            {
                bodyA.LinearVelocity -= impulse * mA;
                bodyA.AngularVelocity -= iA * Cross(rA, impulse);
                bodyA.Position -= shift * mA;
                bodyA.Rotation -= iA * Cross(rA, shift);
            }
            if (mB > 0f)
            {
                bodyB.LinearVelocity += impulse * mB;
                bodyB.AngularVelocity += iB * Cross(rB, impulse);
                bodyB.Position += shift * mB;
                bodyB.Rotation += iB * Cross(rB, shift);
            }
            return impulse;
        }

        /// <summary>
        /// Keeps the distance between the two world points within
        /// [<paramref name="minLength"/>, <paramref name="maxLength"/>], dropping the velocity
        /// that would take it further out.
        /// </summary>
        protected static Vector2 HoldDistance(Body bodyA, Vector2 pointA, Body bodyB, Vector2 pointB, float minLength, float maxLength)
        {
            float invA = InvMass(bodyA);
            float invB = InvMass(bodyB);
            float sum = invA + invB;
            Vector2 d = pointB - pointA;
            float length = d.Length();
            if (sum <= 0f || length < 1e-6f)
                return Vector2.Zero;

            float error = length > maxLength ? length - maxLength : length < minLength ? length - minLength : 0f;
            if (error == 0f)
                return Vector2.Zero;

            Vector2 n = d / length;
            if (invA > 0f)
                bodyA.Position += n * (error * invA / sum);
            if (invB > 0f)
                bodyB.Position -= n * (error * invB / sum);

            float speed = Vector2.Dot(Velocity(bodyB) - Velocity(bodyA), n);
            if ((error > 0f && speed <= 0f) || (error < 0f && speed >= 0f))
                return Vector2.Zero;
            float j = -speed / sum;
            if (invA > 0f)
                bodyA.LinearVelocity -= n * (j * invA);
            if (invB > 0f)
                bodyB.LinearVelocity += n * (j * invB);
            return n * j;
        }

        /// <summary>
        /// Turns the bodies so that B's rotation minus A's is <paramref name="target"/> (by the
        /// fraction <paramref name="strength"/> of the error) and makes them turn together.
        /// </summary>
        protected static void HoldAngle(Body bodyA, Body bodyB, float target, float strength)
        {
            float shareA = bodyA.CanTurn ? 1f : 0f;
            float shareB = bodyB.CanTurn ? 1f : 0f;
            float sum = shareA + shareB;
            if (sum <= 0f)
                return;
            float error = (bodyB.Rotation - bodyA.Rotation - target) * strength;
            float spin = (bodyB.AngularVelocity - bodyA.AngularVelocity) * strength;
            bodyA.Rotation += error * shareA / sum;
            bodyB.Rotation -= error * shareB / sum;
            bodyA.AngularVelocity += spin * shareA / sum;
            bodyB.AngularVelocity -= spin * shareB / sum;
        }

        /// <summary>
        /// Turns body B relative to body A towards <paramref name="speed"/>, with an angular
        /// impulse of at most <paramref name="maxTorque"/> times the step, shared by the bodies'
        /// inverse inertias.
        /// </summary>
        protected static void DriveMotor(Body bodyA, Body bodyB, float speed, float maxTorque, float dt)
        {
            float iA = InvInertia(bodyA), iB = InvInertia(bodyB);
            if (iA + iB <= 0f)
                return;
            float impulse = -(bodyB.AngularVelocity - bodyA.AngularVelocity - speed) / (iA + iB);
            impulse = MathHelper.Clamp(impulse, -maxTorque * dt, maxTorque * dt);
            bodyA.AngularVelocity -= iA * impulse;
            bodyB.AngularVelocity += iB * impulse;
        }

        private static float InvInertia(Body body)
        {
            return body == null ? 0f : body.InvInertia;
        }

        private static Vector2 PointVelocity(Body body, Vector2 r)
        {
            return body == null ? Vector2.Zero : body.PointVelocity(r);
        }

        private static float Cross(Vector2 a, Vector2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }

        private static float InvMass(Body body)
        {
            return body == null ? 0f : body.InvMass;
        }

        private static Vector2 Velocity(Body body)
        {
            return body == null ? Vector2.Zero : body.LinearVelocity;
        }
    }
}
