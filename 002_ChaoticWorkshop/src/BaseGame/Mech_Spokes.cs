/*
 * Gear-shaped sensor wheel that spins about a fixed pin during simulation and turns a separate
 * wheel body with it. The collider and both textures are built from the same gear parameters, so
 * the drawing matches the shape. Each simulation start creates a static pin, a revolute joint to
 * that pin and an angle joint to the wheel. Each stop removes those and parks the wheel anchor off
 * screen.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// The main wheel class.
    /// </summary>
    public class Mech_Spokes : BaseGameSandboxItem
    {
        /// <summary>
        /// Gear radius of 16 pixels in simulation units; all four shape fields feed both the
        /// collider and the textures, so changing one changes both.
        /// </summary>
        public float Radius = ConvertUnits.ToSimUnits(32) / 2f;
        public int NumOfTeeth = 10;
        public float tipPerc = 25;
        public float toothHeight = ConvertUnits.ToSimUnits(64);

        public Mech_Spokes(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, ItemTypes.Misc_Gear, position, true)
        {
            PhysicCollider = BodyFactory.CreateGear(PhysicsSimulation, Radius, NumOfTeeth, tipPerc, toothHeight, 1);
            Texture = vxAssetCreator2D.TextureFromVertices(PolygonTools.CreateGear(Radius, NumOfTeeth, tipPerc, toothHeight), vxAssetCreator2D.MaterialType.WoodAndMetal, Color.LimeGreen, 1);
            DiagramTexture = vxAssetCreator2D.TextureFromVertices(PolygonTools.CreateGear(Radius, NumOfTeeth, tipPerc, toothHeight), vxAssetCreator2D.MaterialType.WoodAndMetal, Color.DeepSkyBlue, 1, Color.White);
            UsesSpriteSheet = false;

            // As a sensor, the gear detects overlaps but does not push other bodies.
            PhysicCollider.IsSensor = true;

            // A centred origin makes the texture rotate about the gear centre.
            Origin = new Vector2(Texture.Width / 2f, Texture.Height / 2f);
            Wheel = new EntityPulleyWheel(CurrentLevel, position, 0.25f);

            wheelJoint = new RevoluteJoint(PhysicCollider, Wheel.PhysicCollider, OffScreenPosition, Vector2.Zero);
            PhysicsSimulation.AddJoint(wheelJoint);
        }

        RevoluteJoint _joint;
        Body pin;
        RevoluteJoint wheelJoint;
        AngleJoint wheelTurnJoint;
        public override void Update()
        {
            base.Update();


        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();

            pin = BodyFactory.CreateCircle(PhysicsSimulation,
                   ConvertUnits.ToSimUnits(16), 1, ConvertUnits.ToSimUnits(Position));

            pin.IsSensor = true;
            pin.BodyType = BodyType.Static;
            // The pin overlaps the gear, so collisions between the two are ignored.
            PhysicCollider.IgnoreCollisionWith(pin);

            // Zero anchors on both bodies fix the gear centre to the pin.
            _joint = new RevoluteJoint(PhysicCollider, pin, Vector2.Zero, Vector2.Zero);
            PhysicsSimulation.AddJoint(_joint);


            wheelJoint.LocalAnchorA = WheelPosition;

            Wheel.PhysicCollider.Awake = true;
            Wheel.PhysicCollider.FixedRotation = false;

            // The angle joint holds the wheel's angle relative to the gear, so the two turn
            // together.
            wheelTurnJoint = JointFactory.CreateAngleJoint(this.PhysicsSimulation, PhysicCollider, Wheel.PhysicCollider);
        }


        protected override void OnSimulationStop()
        {
            // Removed before the base stop handling, then set to null so that a second stop skips
            // it.
            if (wheelTurnJoint != null)
            {
                PhysicsSimulation.RemoveJoint(wheelTurnJoint);
            }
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
    }
}
