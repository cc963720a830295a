/*
 * Defines an electric motor: a 64 by 48 body with a pulley wheel attached through a revolute joint
 * whose motor drives the wheel while the item is on. During editing the joint anchor is parked at
 * OffScreenPosition. Simulation start moves the anchor to WheelPosition and sets torque and speed,
 * and stop parks it again with the motor off.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Audio;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Electric Motor", ContentPackType.BaseGame, ItemTypeGroup.Mechanisms, 960, 928, 64, 48, EntityType.Solid)]
    public class Elctrcl_Motor : ChaoticBaseElectricalItem
	{
		/// <summary>
		/// Joint linking the motor body to the wheel. Its motor and anchor are switched by the
		/// on/off handlers and the simulation handlers.
		/// </summary>
		RevoluteJoint _joint;

		public Elctrcl_Motor(ChaoticBaseLevelScene level, Vector2 position) : base(level, position)
		{
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(48), 1, ConvertUnits.ToSimUnits(Position));
			PhysicCollider.Restitution = 0f;
			Wheel = new EntityPulleyWheel(CurrentLevel, position, 0.25f);
			_joint = new RevoluteJoint(PhysicCollider, Wheel.PhysicCollider, OffScreenPosition, Vector2.Zero, false);
			PhysicsSimulation.AddJoint(_joint);
			IsElectricItem = true;
		}

		public override void TurnOn()
		{
			base.TurnOn();
			_joint.MotorEnabled = true;
			// The wheel's rotation lock follows the on state, so an off motor holds the wheel
			// still instead of letting it spin freely.
			Wheel.PhysicCollider.FixedRotation = false;
		}

		public override void TurnOff()
		{
			base.TurnOff();
			_joint.MotorEnabled = false;
			Wheel.PhysicCollider.FixedRotation = true;
		}

		protected override void OnSimulationStart()
		{
			// The anchor is moved in before the motor settings are applied, so the wheel turns
			// around WheelPosition. IsOn decides whether the motor starts running at once.
			_joint.LocalAnchorA = WheelPosition;
			Wheel.PhysicCollider.Awake = true;
			Wheel.PhysicCollider.FixedRotation = false;
			if (IsOn)
			{
				_joint.MotorEnabled = true;
			}
			// A torque cap of 100000 lets the wheel hold its speed of 5 radians per second even
			// under heavy loads.
			_joint.MaxMotorTorque = 100000;
			_joint.MotorSpeed = 5f;
			base.OnSimulationStart();
		}

		protected override void OnSimulationStop()
		{
			// The body is made static on stop, and the anchor returns to OffScreenPosition for
			// editing.
			PhysicCollider.BodyType = BodyType.Static;
			_joint.LocalAnchorA = OffScreenPosition;
			Wheel.PhysicCollider.Awake = true;
			_joint.MotorEnabled = false;
			base.OnSimulationStop();
		}
	}
}
