/*
 * A gear that spins in place on a hidden pin during simulation, with a plank welded to it and a
 * pulley wheel locked to its rotation. While editing, the wheel joint is anchored at
 * OffScreenPosition and there is no pin. OnSimulationStart adds the pin and its revolute joint,
 * moves the wheel anchor to the gear centre and adds an angle joint. OnSimulationStop removes the
 * angle joint, pin and pin joint, each after a null check, and moves the anchor back.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;

using VerticesEngine;
using VerticesEngine.Input;

using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    public class SteamPunk_GearedDowel : ChaoticBaseSandboxEntity
    {
        RevoluteJoint _joint;
        Body pin;
        RevoluteJoint wheelJoint;
        AngleJoint wheelTurnJoint;
        /// <summary>
        /// Radius and tooth height are stored in simulation units, while PlankWidth is in pixels
        /// and is read by Misc_Dowel.
        /// </summary>
        public float Radius = ConvertUnits.ToSimUnits(32);
        public int NumOfTeeth = 8;
        public float tipPerc = 50;
        public int PlankWidth = 192;
        public float toothHeight = ConvertUnits.ToSimUnits(24);

        public SteamPunk_GearedDowel(ChaoticBaseLevelScene level, Vector2 position) : base(level, position, true)
        {

            PhysicCollider = BodyFactory.CreateGear(PhysicsSimulation, Radius, NumOfTeeth, tipPerc, toothHeight, 1f, null);

            Wheel = new EntityPulleyWheel(CurrentLevel, position, 0.25f);

            wheelJoint = new RevoluteJoint(PhysicCollider, Wheel.PhysicCollider, OffScreenPosition,Vector2.Zero, false);
            PhysicsSimulation.AddJoint(wheelJoint);


            Misc_Dowel misc_Dowel = new Misc_Dowel(this, level, position);


            // The gear and plank overlap, so collision between them is turned off.
            PhysicCollider.IgnoreCollisionWith(misc_Dowel.PhysicCollider);

            // The weld anchors are the gear's centre and (-64, 0) pixels in the plank's frame.
            // This puts the plank's centre 64 pixels along the gear's X axis, the same offset
            // Misc_Dowel.Update uses while editing.
            JointFactory.CreateWeldJoint(PhysicsSimulation, PhysicCollider, misc_Dowel.PhysicCollider, Vector2.Zero, ConvertUnits.ToSimUnits(-Vector2.UnitX * 64),false);

        }

        public override void ResetCollisionCategories()
        {

            // Both properties are set to category 3, so the gear collides only with other
            // category-3 bodies.
            PhysicCollider.CollisionCategories = Category.Cat3;
            PhysicCollider.CollidesWith = Category.Cat3;

        }

        protected override void OnSimulationStart()
        {

            // A static 16-pixel sensor circle at the gear's position acts as an axle without
            // colliding with anything.
            pin = BodyFactory.CreateCircle(PhysicsSimulation, ConvertUnits.ToSimUnits(16), 1, ConvertUnits.ToSimUnits(Position));
   
            pin.IsSensor = true;
            pin.BodyType = BodyType.Static;

            PhysicCollider.IgnoreCollisionWith(pin);

            _joint = new RevoluteJoint(PhysicCollider, pin, Vector2.Zero, Vector2.Zero, false);

            PhysicsSimulation.AddJoint(_joint);


            // Moving the anchor to the gear centre attaches the wheel to the spinning gear, and
            // the angle joint below keeps their angles equal.
            wheelJoint.LocalAnchorA = Vector2.Zero;

            Wheel.Position = Position;

            Wheel.PhysicCollider.FixedRotation = false;

            wheelTurnJoint = JointFactory.CreateAngleJoint(PhysicsSimulation, PhysicCollider, Wheel.PhysicCollider);

                        


            base.OnSimulationStart();

        }

        protected override void OnSimulationStop()
        {


            if (wheelTurnJoint != null)
                PhysicsSimulation.RemoveJoint(wheelTurnJoint);
            wheelTurnJoint = null;

            base.OnSimulationStop();

            if(pin!=null)
                PhysicsSimulation.RemoveBody(pin);

            if(_joint != null)
                PhysicsSimulation.RemoveJoint(_joint);

            pin = null;
            _joint = null;
            

            // Restores the editing-time anchor set in the constructor.
            wheelJoint.LocalAnchorA = OffScreenPosition;

        }

    }
}
