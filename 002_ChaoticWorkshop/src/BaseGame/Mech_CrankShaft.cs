/*
 * Builds a crank shaft, a circular body that turns on a fixed pin, with a sensor mount carried 72
 * display units from its centre and a pulley wheel attached. The pin and the angle joint that
 * locks the wheel's rotation exist only while the simulation runs. The wheel hinge is moved
 * between OffScreenPosition and WheelPosition on stop and start. Update moves the mount each frame
 * to follow the shaft's rotation.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;

namespace ChaoticWorkshop.BaseGame
{
	/// <summary>
	/// Sensor circle of 24 display units used as the crank's attachment point; it is set back to a
	/// sensor after both start and stop.
	/// </summary>
	public class Mech_CrankShaft_RadialMount : BaseGameSandboxItem
	{
		public Mech_CrankShaft_RadialMount(VerticesEngine.vxGameplayScene2D level, Vector2 position) : base(level, ItemTypes.Ball_Baseball, position, true)
		{
			PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, ConvertUnits.ToSimUnits(24), 1, ConvertUnits.ToSimUnits(position));
			PhysicCollider.Restitution = 0.65f;
			PhysicCollider.OnCollision += OnEntityCollision;
			IsSensor = true;
		}

		protected override void OnSimulationStart()
		{
			base.OnSimulationStart();
			this.IsSensor = true;
		}

		protected override void OnSimulationStop()
		{
			base.OnSimulationStop();

			this.IsSensor = true;
		}
	}


	[vxRegisterAsSandboxEntity("Crank Shaft", ContentPackType.BaseGame, ItemTypeGroup.Mechanisms, 1144, 716, 164, 164, VerticesEngine.EntityType.DynamicObject)]
	public class Mech_CrankShaft : BaseGameSandboxItem
	{
		RevoluteJoint _joint;

		Body pin;

		public float Radius = ConvertUnits.ToSimUnits(32);
		public float toothHeight = ConvertUnits.ToSimUnits(24);
		/// <summary>
		/// Distance in display units from the shaft centre to the mount, and the shaft collider's
		/// radius.
		/// </summary>
		int radius = 72;

		Mech_CrankShaft_RadialMount crankWheel;
		Joint crankJoint;
		RevoluteJoint wheelJoint;
		AngleJoint wheelTurnJoint;

		public Mech_CrankShaft(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Mech_Crankshaft, position, true)
		{
			PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, ConvertUnits.ToSimUnits(radius), 1, ConvertUnits.ToSimUnits(base.Position));
			PhysicCollider.Restitution = 0.25f;
			Wheel = new EntityPulleyWheel(CurrentLevel, position, 0.25f);

			// The wheel hinge is anchored off screen while editing; OnSimulationStart moves it to
			// WheelPosition.
			wheelJoint = new RevoluteJoint(PhysicCollider, Wheel.PhysicCollider, OffScreenPosition, Vector2.Zero);
			PhysicsSimulation.AddJoint(wheelJoint);


			crankWheel = new Mech_CrankShaft_RadialMount(level, position + (Vector2.UnitX * radius));
			// The mount is welded at radius units along the shaft's local X axis.
			crankJoint =
				JointFactory.CreateWeldJoint(PhysicsSimulation, PhysicCollider, crankWheel.PhysicCollider, 
				ConvertUnits.ToSimUnits(Vector2.UnitX * radius),
				Vector2.Zero);

		}

		public override void ResetCollisionCategories()
        {
			PhysicCollider.CollisionCategories = Category.Cat3;
			base.ResetCollisionCategories();
		}

		protected override void OnSimulationStart()
		{
			base.OnSimulationStart();

			// Static sensor pin at the shaft centre; with the revolute joint the shaft rotates in
			// place, and collision between shaft and pin is switched off.
			pin = BodyFactory.CreateCircle(PhysicsSimulation, ConvertUnits.ToSimUnits(16), 1, ConvertUnits.ToSimUnits(Position));
			pin.IsSensor = true;
			pin.BodyType = BodyType.Static;
			PhysicCollider.IgnoreCollisionWith(pin);

			_joint = new RevoluteJoint(PhysicCollider, pin, Vector2.Zero, Vector2.Zero);
			PhysicsSimulation.AddJoint(_joint);

			wheelJoint.LocalAnchorA = WheelPosition;

			Wheel.PhysicCollider.Awake = true;
			Wheel.PhysicCollider.FixedRotation = false;
			// Locks the wheel's angle to the shaft's for the length of the run.
			wheelTurnJoint = JointFactory.CreateAngleJoint(PhysicsSimulation, PhysicCollider, Wheel.PhysicCollider);
        }

        protected override void OnSimulationStop()
        {
			// The angle joint is removed before the base stop handler runs; the pin and its joint
			// are removed after it.
			if (wheelTurnJoint != null)
				PhysicsSimulation.RemoveJoint(wheelTurnJoint);
			wheelTurnJoint = null;

			base.OnSimulationStop();

			if (pin != null)
				PhysicsSimulation.RemoveBody(pin);

			if (_joint != null)
				PhysicsSimulation.RemoveJoint(_joint);

			pin = null;
			_joint = null;

			wheelJoint.LocalAnchorA = OffScreenPosition;
		}

		public override void Update()
		{
			base.Update();

			if (crankWheel != null)
			{
				// Places the mount at the shaft's rotation applied to (72, 0). For example, a
				// rotation of Pi/2 gives an offset of (0, 72).
				crankWheel.Position = base.Position + Vector2.Transform(Vector2.UnitX * radius, Matrix.CreateRotationZ(Rotation));
			}
		}
	}
}
