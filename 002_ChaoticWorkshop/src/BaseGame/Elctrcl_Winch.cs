/*
 * Motorised winch that, while switched on during a running simulation, reels in an attached rope
 * by shortening the rope's maximum length on each update. A revolute joint ties the housing body
 * to a separate wheel body. Outside simulation that joint's anchor is parked off screen, and on
 * start it moves to the wheel position. The rope length taken at hook-up or at simulation start is
 * written back whenever the winch is turned off.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Graphics.Animation;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Electric Winch", ContentPackType.BaseGame, SDK.ItemTypeGroup.Mechanisms, 1024, 927, 64
                            , 50, EntityType.Obstacle)]
    public class Elctrcl_Winch : ChaoticBaseElectricalItem
    {
        RevoluteJoint _joint;
        RopeJoint ropeJoint;
        /// <summary>
        /// Baseline rope length, taken at hook-up and again at simulation start, which TurnOff
        /// restores.
        /// </summary>
        float initialRopeLength;

        public Elctrcl_Winch(ChaoticBaseLevelScene level, Vector2 position) : base(level, position)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64),
                               ConvertUnits.ToSimUnits(48), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0;
            Wheel = new EntityPulleyWheel(CurrentLevel, position, 0.25f);
            // Anchored off screen until the simulation starts; its motor drives the wheel only
            // while the winch is on.
            _joint = new RevoluteJoint(PhysicCollider, Wheel.PhysicCollider, OffScreenPosition, Vector2.Zero);
            PhysicsSimulation.AddJoint(_joint);

            IsElectricItem = true;
        }

        public override void OnJointHookedUp(ChaoticBaseJoint joint)
        {
            base.OnJointHookedUp(joint);
            if(joint is Joints_Rope)
            {
                ropeJoint = ((Joints_Rope)joint).RopeJoint;
                if (ropeJoint != null)
                    initialRopeLength = ropeJoint.MaxLength;
            }
        }

        public override void OnJointDisposed(ChaoticBaseJoint joint)
        {
            base.OnJointDisposed(joint);
            // Only a rope disposal clears the reference, so Update and TurnOff stop adjusting it.
            if (joint is Joints_Rope)
                ropeJoint = null;
        }

        public override void TurnOn()
        {
            base.TurnOn();
            _joint.MotorEnabled = true;
            Wheel.PhysicCollider.FixedRotation = false;
        }

        public override void TurnOff()
        {
            base.TurnOff();

            _joint.MotorEnabled = false;
            Wheel.PhysicCollider.FixedRotation = true;
            if (ropeJoint != null)
                ropeJoint.MaxLength = initialRopeLength;
        }

        public override void Update()
        {
            base.Update();

            // Each running update while on shortens the rope by 0.05 until it is no longer above
            // 2; a 6.0 rope reaches that floor after about 80 updates and then holds.
            if (SimulationStatus == SimulationStatus.Running
                && ropeJoint != null && IsOn &&
                ropeJoint.MaxLength > 2f)
            {
                ropeJoint.MaxLength -= 0.05f;
            }
        }

        protected override void OnSimulationStart()
        {
            _joint.LocalAnchorA = this.WheelPosition;

            // Re-reading the length here makes the start of each run the baseline that TurnOff
            // returns to.
            if (ropeJoint != null)
                initialRopeLength = ropeJoint.MaxLength;

            Wheel.PhysicCollider.Awake = true;
            Wheel.PhysicCollider.FixedRotation = false;
            if (IsOn) _joint.MotorEnabled = true;
            // Motor settings are applied at every start, but the motor is enabled only if the
            // winch is already on; otherwise TurnOn enables it later.
            _joint.MaxMotorTorque = 100000;
            _joint.MotorSpeed = 5;

            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            // Outside simulation the housing is made static and the wheel anchor is parked off
            // screen again.
            PhysicCollider.BodyType = BodyType.Static;
            _joint.LocalAnchorA = OffScreenPosition;
            Wheel.PhysicCollider.Awake = true;
            _joint.MotorEnabled = false;
            base.OnSimulationStop();
        }
    }
}
