// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System.Collections.Generic;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// A rigid body: a position and rotation moved by velocities, with fixtures for collision.
    /// A new body is static and is added to its world at once.
    /// </summary>
    public class Body
    {
        private readonly HashSet<Body> _ignoredBodies = new HashSet<Body>();
        private BodyType _bodyType = BodyType.Static;
        private Vector2 _linearVelocity;
        private float _angularVelocity;
        private Vector2 _force;
        private float _torque;
        private bool _fixedRotation;

        public Body(World world)
        {
            World = world;
            FixtureList = new List<Fixture>();
            Enabled = true;
            Awake = true;
            Mass = 1f;
            world.AddBody(this);
        }

        internal World World { get; private set; }

        /// <summary>False once the body has been removed from its world.</summary>
        internal bool InWorld { get; set; }

        /// <summary>The joints of the world that hold this body.</summary>
        internal List<Joint> JointList { get; } = new List<Joint>();

        public List<Fixture> FixtureList { get; private set; }

        public object UserData { get; set; }

        public Vector2 Position { get; set; }

        /// <summary>Rotation in radians.</summary>
        public float Rotation { get; set; }

        /// <summary>Setting a body static stops it.</summary>
        public BodyType BodyType
        {
            get { return _bodyType; }
            set
            {
                _bodyType = value;
                if (value == BodyType.Static)
                    ResetDynamics();
                Awake = true;
            }
        }

        public bool IsStatic
        {
            get { return _bodyType == BodyType.Static; }
            set { BodyType = value ? BodyType.Static : BodyType.Dynamic; }
        }

        /// <summary>Ignored for static bodies; a non-zero velocity wakes the body.</summary>
        public Vector2 LinearVelocity
        {
            get { return _linearVelocity; }
            set
            {
                if (_bodyType == BodyType.Static)
                    return;
                _linearVelocity = value;
                if (value != Vector2.Zero)
                    Awake = true;
            }
        }

        /// <summary>Radians per second. Ignored for static bodies; a non-zero speed wakes the body.</summary>
        public float AngularVelocity
        {
            get { return _angularVelocity; }
            set
            {
                if (_bodyType == BodyType.Static)
                    return;
                _angularVelocity = value;
                if (value != 0f)
                    Awake = true;
            }
        }

        /// <summary>Density times area of the fixtures (1 when they have no area); may be set.</summary>
        public float Mass { get; set; }

        /// <summary>Resistance to turning; 0 means torques do not turn the body.</summary>
        public float Inertia { get; set; }

        /// <summary>A disabled body neither moves nor collides.</summary>
        public bool Enabled { get; set; }

        /// <summary>A body that is not awake does not move until a force, impulse, velocity or contact wakes it.</summary>
        public bool Awake { get; set; }

        /// <summary>A body with fixed rotation never turns.</summary>
        public bool FixedRotation
        {
            get { return _fixedRotation; }
            set
            {
                _fixedRotation = value;
                if (value)
                    _angularVelocity = 0f;
            }
        }

        public bool IgnoreGravity { get; set; }

        /// <summary>Kept for the games; the stand-in has no continuous collision.</summary>
        public bool IsBullet { get; set; }

        /// <summary>Slows the turning: each step the angular velocity is divided by (1 + dt * AngularDamping).</summary>
        public float AngularDamping { get; set; }

        /// <summary>Reads the first fixture; setting applies to every fixture.</summary>
        public bool IsSensor
        {
            get { return FixtureList.Count > 0 && FixtureList[0].IsSensor; }
            set { FixtureList.ForEach(f => f.IsSensor = value); }
        }

        /// <summary>Reads the first fixture; setting applies to every fixture.</summary>
        public float Restitution
        {
            get { return FixtureList.Count > 0 ? FixtureList[0].Restitution : 0f; }
            set { FixtureList.ForEach(f => f.Restitution = value); }
        }

        /// <summary>Reads the first fixture; setting applies to every fixture.</summary>
        public float Friction
        {
            get { return FixtureList.Count > 0 ? FixtureList[0].Friction : 0f; }
            set { FixtureList.ForEach(f => f.Friction = value); }
        }

        /// <summary>Reads the first fixture; setting applies to every fixture.</summary>
        public Category CollisionCategories
        {
            get { return FixtureList.Count > 0 ? FixtureList[0].CollisionCategories : Category.Cat1; }
            set { FixtureList.ForEach(f => f.CollisionCategories = value); }
        }

        /// <summary>Reads the first fixture; setting applies to every fixture.</summary>
        public Category CollidesWith
        {
            get { return FixtureList.Count > 0 ? FixtureList[0].CollidesWith : Category.All; }
            set { FixtureList.ForEach(f => f.CollidesWith = value); }
        }

        /// <summary>Reads the first fixture; setting applies to every fixture.</summary>
        public Category IgnoreCCDWith
        {
            get { return FixtureList.Count > 0 ? FixtureList[0].IgnoreCCDWith : Category.None; }
            set { FixtureList.ForEach(f => f.IgnoreCCDWith = value); }
        }

        /// <summary>Raised when one of this body's fixtures starts to overlap another body's.</summary>
        public event OnCollisionEventHandler OnCollision;

        /// <summary>Raised when such an overlap ends.</summary>
        public event OnSeparationEventHandler OnSeparation;

        /// <summary>Adds a fixture of the given shape and recomputes the mass.</summary>
        public Fixture CreateFixture(Shape shape)
        {
            Fixture fixture = new Fixture(this, shape);
            FixtureList.Add(fixture);
            ComputeMass();
            return fixture;
        }

        /// <summary>Adds a force (at the centre) that changes the velocity by force / mass over the next step.</summary>
        public void ApplyForce(Vector2 force)
        {
            if (_bodyType != BodyType.Dynamic)
                return;
            _force += force;
            Awake = true;
        }

        /// <summary>Changes the velocity at once by impulse / mass.</summary>
        public void ApplyLinearImpulse(Vector2 impulse)
        {
            if (_bodyType != BodyType.Dynamic)
                return;
            _linearVelocity += impulse * InvMass;
            Awake = true;
        }

        /// <summary>Adds a torque that changes the angular velocity by torque / inertia over the next step.</summary>
        public void ApplyTorque(float torque)
        {
            if (_bodyType != BodyType.Dynamic)
                return;
            _torque += torque;
            Awake = true;
        }

        /// <summary>Stops the body and drops the forces gathered for the next step.</summary>
        public void ResetDynamics()
        {
            _linearVelocity = Vector2.Zero;
            _angularVelocity = 0f;
            ClearForces();
        }

        /// <summary>The two bodies stop colliding with each other.</summary>
        public void IgnoreCollisionWith(Body other)
        {
            _ignoredBodies.Add(other);
            other._ignoredBodies.Add(this);
        }

        /// <summary>Undoes <see cref="IgnoreCollisionWith"/>.</summary>
        public void RestoreCollisionWith(Body other)
        {
            _ignoredBodies.Remove(other);
            other._ignoredBodies.Remove(this);
        }

        /// <summary>Removes the body (and its joints and contacts) from its world.</summary>
        public void Dispose()
        {
            World.RemoveBody(this);
        }

        /// <summary>1 / mass for dynamic bodies; 0 for bodies that contacts and joints cannot move.</summary>
        internal float InvMass
        {
            get { return _bodyType == BodyType.Dynamic ? 1f / (Mass > 0f ? Mass : 1f) : 0f; }
        }

        /// <summary>1 / inertia for bodies that contacts may turn; 0 for the others.</summary>
        internal float InvInertia
        {
            get { return CanTurn && Inertia > 0f ? 1f / Inertia : 0f; }
        }

        /// <summary>The velocity of the body's point at <paramref name="r"/> from its position.</summary>
        internal Vector2 PointVelocity(Vector2 r)
        {
            return _linearVelocity + new Vector2(-_angularVelocity * r.Y, _angularVelocity * r.X);
        }

        /// <summary>Whether contacts and joints may turn this body.</summary>
        internal bool CanTurn
        {
            get { return _bodyType == BodyType.Dynamic && !_fixedRotation; }
        }

        internal Transform GetTransform()
        {
            return new Transform(Position, Rotation);
        }

        internal Vector2 GetWorldPoint(Vector2 localPoint)
        {
            Transform xf = GetTransform();
            return MathUtils.Mul(ref xf, localPoint);
        }

        public Vector2 GetLocalPoint(Vector2 worldPoint)
        {
            Transform xf = GetTransform();
            return MathUtils.MulT(ref xf, worldPoint);
        }

        internal void ClearForces()
        {
            _force = Vector2.Zero;
            _torque = 0f;
        }

        /// <summary>Farthest a body moves in one step (metres), as in Box2D.</summary>
        internal const float MaxTranslation = 2f;

        /// <summary>Farthest a body turns in one step (radians), as in Box2D.</summary>
        internal const float MaxRotation = MathHelper.PiOver2;

        /// <summary>
        /// Changes the velocities over one step by gravity and the gathered forces (dynamic bodies
        /// only), limits them to what one step may move, drops the forces and returns the speed.
        /// </summary>
        internal float IntegrateVelocity(float dt, Vector2 gravity)
        {
            float speed = 0f;
            if (Enabled && Awake && _bodyType != BodyType.Static)
            {
                if (_bodyType == BodyType.Dynamic)
                {
                    if (!IgnoreGravity)
                        _linearVelocity += gravity * dt;
                    _linearVelocity += _force * InvMass * dt;
                    if (!_fixedRotation)
                    {
                        if (Inertia > 0f)
                            _angularVelocity += _torque / Inertia * dt;
                        _angularVelocity /= 1f + dt * AngularDamping;
                    }
                }
                if (_linearVelocity.Length() * dt > MaxTranslation)
                    _linearVelocity *= MaxTranslation / (_linearVelocity.Length() * dt);
                if (System.Math.Abs(_angularVelocity) * dt > MaxRotation)
                    _angularVelocity *= MaxRotation / (System.Math.Abs(_angularVelocity) * dt);
                speed = _linearVelocity.Length();
            }
            ClearForces();
            return speed;
        }

        /// <summary>Moves the body by its velocities over <paramref name="dt"/> seconds.</summary>
        internal void IntegratePosition(float dt)
        {
            if (!Enabled || !Awake || _bodyType == BodyType.Static)
                return;
            Position += _linearVelocity * dt;
            if (!_fixedRotation)
                Rotation += _angularVelocity * dt;
        }

        /// <summary>Whether fixtures of the two bodies may touch at all.</summary>
        internal bool ShouldCollide(Body other)
        {
            if (other == this)
                return false;
            if (_bodyType != BodyType.Dynamic && other._bodyType != BodyType.Dynamic)
                return false;
            if (_ignoredBodies.Contains(other))
                return false;
            foreach (Joint joint in JointList)
            {
                if (!joint.CollideConnected && (joint.BodyA == other || joint.BodyB == other))
                    return false;
            }
            return true;
        }

        /// <summary>Calls every collision handler; false when any of them returned false.</summary>
        internal bool RaiseOnCollision(Fixture mine, Fixture other, Contact contact)
        {
            OnCollisionEventHandler handlers = OnCollision;
            if (handlers == null)
                return true;
            bool keep = true;
            foreach (OnCollisionEventHandler handler in handlers.GetInvocationList())
                keep &= handler(mine, other, contact);
            return keep;
        }

        internal void RaiseOnSeparation(Fixture mine, Fixture other)
        {
            OnSeparationEventHandler handler = OnSeparation;
            if (handler != null)
                handler(mine, other);
        }

        /// <summary>Mass is density times area; inertia adds each fixture's spread and offset.</summary>
        private void ComputeMass()
        {
            float mass = 0f;
            float inertia = 0f;
            foreach (Fixture fixture in FixtureList)
            {
                Shape shape = fixture.Shape;
                float m = shape.Density * shape.Area;
                mass += m;
                inertia += m * (shape.SpreadSquared + shape.Centroid.LengthSquared());
            }
            Mass = mass > 0f ? mass : 1f;
            Inertia = inertia;
        }
    }
}
