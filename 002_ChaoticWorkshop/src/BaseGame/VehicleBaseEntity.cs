using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;
#if ANDROID
using Plugin.CurrentActivity;
#endif
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;

namespace ChaoticWorkshop.BaseGame
{
    public class VehicleBaseEntity : BaseGameSandboxItem
    {
        protected WheelJoint _spring1;
        protected WheelJoint _spring2;

        public VehicleBaseWheel wheel1;
        public VehicleBaseWheel wheel2;

        /// <summary>
        /// Only reads and writes the back wheel's motor.
        /// </summary>
        [vxShowInInspector(attributes: vxInspectorCategory.Gameplay)]
        public float MotorSpeed { get => _spring1.MotorSpeed; set => _spring1.MotorSpeed = value; }

        public virtual int Width
        {
            get { return 72; }
        }

        public virtual int Height
        {
            get { return 24; }
        }

        public virtual Vector2 WheelOffset
        {
            get { return new Vector2(0.65f, 0.65f); }
        }

        /// <summary>
        /// Subclasses override this to supply their own wheel type.
        /// </summary>
        protected virtual VehicleBaseWheel OnWheelCreation(ChaoticBaseLevelScene level, Vector2 position, WheelPosition wheel)
        {
            return new Vehicle_Cart_Wheel(level, position, this);
        }

        public VehicleBaseEntity(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Vehicle_RC, position, true)
        {
            PhysicCollider = CreatePhysicsBody(position);

            // Suspension spring of 4 Hz with damping 0.7; motor speed 80.
            var freq = 4f;
            var damp = 0.7f;
            var mSpeed = 80f;

            // Static sensor while editing; OnSimulationStart makes it solid and dynamic.
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.IsSensor = true;

            // Offsets scale by 32 into pixels: back wheel at (-20.8, 20.8), front at (24.8, 20.8)
            // from the centre.
            wheel1 = OnWheelCreation(level, position + new Vector2(-WheelOffset.X, WheelOffset.Y) * 32, BaseGame.WheelPosition.Back);
            wheel2 = OnWheelCreation(level, position + new Vector2(WheelOffset.X + 0.125f, WheelOffset.Y) * 32, BaseGame.WheelPosition.Front);

            // Suspension travels along the chassis' local vertical.
            var axis = new Vector2(0, 1);

            // Motors start off; only TurnOn enables the back wheel's motor.
            _spring1 = new WheelJoint(PhysicCollider, wheel1.PhysicCollider, wheel1.PhysicCollider.Position, axis, true) { MotorSpeed = mSpeed, MaxMotorTorque = 20f, MotorEnabled = false, Frequency = freq, DampingRatio = damp };
            PhysicsSimulation.AddJoint(_spring1);
            _spring2 = new WheelJoint(PhysicCollider, wheel2.PhysicCollider, wheel2.PhysicCollider.Position, axis, true) { MotorSpeed = mSpeed, MaxMotorTorque = 40f, MotorEnabled = false, Frequency = freq, DampingRatio = damp };
            PhysicsSimulation.AddJoint(_spring2);
        }

        protected virtual Body CreatePhysicsBody(Vector2 position)
        {
            // Width and Height are pixels converted to sim units, density 1.
            return BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(Width), ConvertUnits.ToSimUnits(Height), 1f, ConvertUnits.ToSimUnits(position));
        }

        public override void TurnOn()
        {
            base.TurnOn();
            // Only the back wheel drives.
            _spring1.MotorEnabled = true;
        }

        public override void TurnOff()
        {
            base.TurnOff();
            _spring1.MotorEnabled = false;
        }

        public override void OnDirectionFlip()
        {
            base.OnDirectionFlip();
            // Reversing the sign reverses the back wheel's drive direction.
            _spring1.MotorSpeed *= -1;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Wheels are separate entities and must be disposed with the chassis.
            wheel1.Dispose();
            wheel2.Dispose();
        }

        protected override void OnSimulationStart()
        {
            // Chassis becomes a solid, rotating dynamic body only while the simulation runs.
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
            PhysicCollider.IsSensor = false;
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            // Back to a static sensor so it neither falls nor collides while editing.
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.IsSensor = true;
            base.OnSimulationStop();
        }
    }
}
