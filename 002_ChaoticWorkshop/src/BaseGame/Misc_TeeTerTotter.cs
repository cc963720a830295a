/*
 * Builds a seesaw from two items: a static 32 by 48 pixel base, and a 128 by 10 pixel plank
 * created 8 pixels above it. The two are joined by a revolute joint, and the bodies it connects do
 * not collide with each other. The plank turns dynamic and free to rotate when a simulation
 * starts. While stopped, the base copies its own dynamic body type onto the plank. The static
 * textures are read in the constructors, so they must be assigned before any seesaw is made.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;

namespace ChaoticWorkshop.BaseGame
{
    public class Misc_TeeTerTotter : BaseGameSandboxItem
    {
        /// <summary>
        /// The plank item this constructor creates and joins; Update changes its body type.
        /// </summary>
        Misc_TeeTerTotter_Plank ttPlank;

        public static Texture2D Texture_Misc_SeeSaw;
        public static Texture2D Texture_Misc_SeeSaw_Base;
        public static Texture2D Texture_Misc_SeeSaw_Dia;
        public static Texture2D Texture_Misc_SeeSaw_Icon;

        public Misc_TeeTerTotter(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Misc_TeeTerTotter, position, false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(
                        PhysicsSimulation,
                        ConvertUnits.ToSimUnits(32),
                        ConvertUnits.ToSimUnits(48),
                        1f,
                        ConvertUnits.ToSimUnits(Position),
                        null);

            PhysicCollider.BodyType = BodyType.Static;

            PhysicCollider.Restitution = 0.0f;
            PhysicCollider.FixedRotation = true;

            Texture = Texture_Misc_SeeSaw_Base;

            // The plank's centre sits 8 pixels above the base centre, and the same offset,
            // converted to simulation units, is passed as the joint anchor.
            var targetOffset = new Vector2(0, -8);

            ttPlank = new Misc_TeeTerTotter_Plank(CurrentLevel, position + targetOffset);

            var joint = JointFactory.CreateRevoluteJoint(PhysicsSimulation, ttPlank.PhysicCollider, PhysicCollider, ConvertUnits.ToSimUnits(targetOffset));
            joint.CollideConnected = false;
        }


        public override void Update()
        {
            // The type is copied only while the simulation is stopped and the base itself is
            // dynamic; otherwise the plank keeps its current type.
            if (CurrentLevel.SimulationStatus == SimulationStatus.Stopped && PhysicCollider.BodyType == BodyType.Dynamic)
            {
                ttPlank.PhysicCollider.BodyType = this.PhysicCollider.BodyType;
            }
            base.Update();
        }
    }

    public class Misc_TeeTerTotter_Plank : BaseGameSandboxItem
    {
        /// <summary>
        /// Uses Item_None as its item type; the seesaw constructor creates it.
        /// </summary>
        public Misc_TeeTerTotter_Plank(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Item_None, position, false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(
                        PhysicsSimulation,
                        ConvertUnits.ToSimUnits(128),
                        ConvertUnits.ToSimUnits(10),
                        1f,
                        ConvertUnits.ToSimUnits(Position),
                        null);

            PhysicCollider.BodyType = BodyType.Static;

            PhysicCollider.Restitution = 0.5f;

            Texture = Misc_TeeTerTotter.Texture_Misc_SeeSaw;
        }

        /// <summary>
        /// Body type and rotation are set before the base start logic runs.
        /// </summary>
        protected override void OnSimulationStart()
        {
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;

            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            // The body stays dynamic after a stop; while stopped, Misc_TeeTerTotter.Update copies
            // the base's dynamic type onto it.
            PhysicCollider.BodyType = BodyType.Dynamic;

            base.OnSimulationStop();
        }
    }
}
