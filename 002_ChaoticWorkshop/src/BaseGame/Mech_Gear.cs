/*
 * Implements a toothed gear that spins on a pin during a run and carries a pulley wheel that other
 * items can belt to. The gear and wheel are joined by a revolute joint whose anchor sits off
 * screen while editing and moves to WheelPosition at simulation start. At start, a static sensor
 * pin and a second revolute joint are also created to hold the gear in place, and an angle joint
 * makes the wheel turn with the gear. Simulation stop removes the pin and both run-time joints and
 * moves the wheel anchor back off screen.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;

using VerticesEngine.Graphics;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Common;
using VerticesEngine.Utilities;
using FarseerPhysics.Factories;
using FarseerPhysics.Common.Decomposition;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.UI;
using FarseerPhysics.Dynamics.Joints;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;

 
namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity(
    SandboxName = "Gear",
    ContentPack = ContentPackType.BaseGame,
    GroupName = ItemTypeGroup.Mechanisms,
    Rect_X = 1034,
    Rect_Y = 355,
    Rect_Width = 128,
    Rect_Height = 128
)]

    public class Mech_Gear : BaseGameSandboxItem
    {
        /// <summary>
        /// Gear shape in simulation units: a 32 pixel radius, eight teeth and 24 pixel teeth.
        /// tipPerc is passed to BodyFactory.CreateGear unchanged.
        /// </summary>
        public float Radius = ConvertUnits.ToSimUnits(32);
        public int NumOfTeeth = 8;
        public float tipPerc = 50f;
        public float toothHeight = ConvertUnits.ToSimUnits(24);

        RevoluteJoint _joint;
        Body pin;

        RevoluteJoint wheelJoint;
        AngleJoint wheelTurnJoint;

        public Mech_Gear(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Misc_Gear, position)
        {
            PhysicCollider = BodyFactory.CreateGear(PhysicsSimulation, Radius, NumOfTeeth, tipPerc, toothHeight, 1f);
            Wheel = new EntityPulleyWheel(CurrentLevel, position, 0.25f);
            wheelJoint = new RevoluteJoint(PhysicCollider, Wheel.PhysicCollider, OffScreenPosition, Vector2.Zero);
            PhysicsSimulation.AddJoint(wheelJoint);
        }

        public override void ResetCollisionCategories()
        {
            PhysicCollider.CollisionCategories = Category.Cat3;
            base.ResetCollisionCategories();
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();

            // The pin is a 16 pixel radius circle at the gear's position; the gear ignores
            // collisions with it, so only the joint links them.
            pin = BodyFactory.CreateCircle(PhysicsSimulation, ConvertUnits.ToSimUnits(16), 1, ConvertUnits.ToSimUnits(Position));
            pin.IsSensor = true;
            pin.BodyType = BodyType.Static;
            PhysicCollider.IgnoreCollisionWith(pin);

            _joint = new RevoluteJoint(PhysicCollider, pin, Vector2.Zero, Vector2.Zero);
            PhysicsSimulation.AddJoint(_joint);


            wheelJoint.LocalAnchorA = WheelPosition;
            Wheel.PhysicCollider.Awake = true;
            Wheel.PhysicCollider.FixedRotation = false;
            wheelTurnJoint = JointFactory.CreateAngleJoint(PhysicsSimulation, PhysicCollider, Wheel.PhysicCollider);
        }


        /// <summary>
        /// The angle joint is removed before the base stop, and the pin and its joint after it.
        /// Each reference is nulled so the next start creates fresh ones.
        /// </summary>
        protected override void OnSimulationStop()
        {
            if (wheelTurnJoint != null)
            {
                PhysicsSimulation.RemoveJoint(wheelTurnJoint);
            }
            wheelTurnJoint = null;

            base.OnSimulationStop();

            if (pin != null)
            {
                PhysicsSimulation.RemoveBody(pin);
            }


            if (_joint != null)
            {
                PhysicsSimulation.RemoveJoint(_joint);
            }

            pin = null;
            _joint = null;

            wheelJoint.LocalAnchorA = OffScreenPosition;
        }


    }
}
