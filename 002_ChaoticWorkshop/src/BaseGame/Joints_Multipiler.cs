/*
 * Defines a joint tool that links an entry item to an exit item. Only those two types are accepted
 * when picking bodies. Once both bodies are chosen, CreateJoint makes one item the child of the
 * other, adds the exit to the entry's Exits list, and ties the two bodies with a rope as long as
 * the current distance between them. Dispose removes the rope and the exit link. Any exception
 * while building the joint is written to the console rather than thrown.
 */
using System;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using FarseerPhysics;

namespace ChaoticWorkshop.BaseGame
{
    //Joints
    [vxRegisterAsSandboxEntity("Duplicator Gate Connector", ContentPackType.BaseGame, ItemTypeGroup.Joints, 528, 576, 48, 48, EntityType.JoinCreator)]
    public class Joints_Multipiler : ChaoticBaseJoint
    {
        /// <summary>
        /// The rope joint that holds the two linked bodies apart.
        /// </summary>
        private FarseerPhysics.Dynamics.Joints.RopeJoint _rj;
        private Sci_ItemMultiplier_Entry Entrance; // Black
        private Sci_ItemMultiplier_Exit Exit; // White

        public Joints_Multipiler(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, position)
        {
            // The joint marker is a static sensor circle with a radius of 1 simulation unit.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, 1f, 1f, ConvertUnits.ToSimUnits(Position));
            IsSensor = true;
            PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Static;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.FixedRotation = true;

            FirstMessage = "First, Select a black hole\nSingularity!";
            SecondMessage = "Now select the White Hole\nyou want to connect to!";
            JointColor = Color.Magenta;
        }

        public override void CreateJoint()
        {

            try
            {
                // If body1 is the entry, it becomes the parent of body2. Otherwise, if body2 is
                // the exit, the exit becomes the parent of body1.
                if (body1.UserData.GetType() == typeof(Sci_ItemMultiplier_Entry))
                {
                    ((ChaoticBaseSandboxEntity)body1.UserData).AddChildComponent((ChaoticBaseSandboxEntity)body2.UserData);
                }
                else if (body2.UserData.GetType() == typeof(Sci_ItemMultiplier_Exit))
                {
                    ((ChaoticBaseSandboxEntity)body2.UserData).AddChildComponent((ChaoticBaseSandboxEntity)body1.UserData);
                }

                // Each side is taken from whichever body has the matching type. If the other body
                // is of a different type, the cast throws and control goes to the catch block
                // below.
                Entrance = body1.UserData.GetType() == typeof(Sci_ItemMultiplier_Entry) ? (Sci_ItemMultiplier_Entry)body1.UserData : (Sci_ItemMultiplier_Entry)body2.UserData;
                Exit = body1.UserData.GetType() == typeof(Sci_ItemMultiplier_Exit) ? (Sci_ItemMultiplier_Exit)body1.UserData : (Sci_ItemMultiplier_Exit)body2.UserData;
                // Adding the exit to the entry's Exits list is what Dispose later undoes.
                Entrance.Exits.Add(Exit);
                var world = CurrentLevel.PhysicsSimulation;

                Vector2 diff = Vector2.Subtract(body1.Position, body2.Position);
                // The length is in simulation units.
                float length = diff.Length();
                diff.Normalize();
                diff = -diff;


                // The anchors are the two bodies' local origins, because useWorldCoordinates is
                // false.
                _rj = new FarseerPhysics.Dynamics.Joints.RopeJoint(body1, body2, Vector2.Zero, Vector2.Zero, false);
                // Adding 0.01 keeps the rope from being shorter than the distance.
                _rj.MaxLength = length + 0.01f;
                world.AddJoint(_rj);
                // The base CreateJoint runs only if every earlier step succeeded.
                base.CreateJoint();
            }
            catch (Exception e)
            {
                // The exception is logged and not thrown again, so any steps already done before
                // the failure stay in place.
                vxConsole.WriteException(this, e);
            }
        }

        public override bool JointCriteriaCallback(ChaoticBaseSandboxEntity entity, int PhysicsBodyIndex)
        {
            if (entity.GetType() == typeof(Sci_ItemMultiplier_Entry) || entity.GetType() == typeof(Sci_ItemMultiplier_Exit)) return true;
            return false;
        }

        /// <summary>
        /// The rope is removed from the physics world and the exit is taken out of the entry's list
        /// before the base clean-up runs.
        /// </summary>
        public override void Dispose()
        {
            if (_rj != null)
            {
                CurrentLevel.PhysicsSimulation.RemoveJoint(_rj);
            }

            if (Entrance != null)
            {
                if (Entrance.Exits.Contains(Exit))
                {
                    Entrance.Exits.Remove(Exit);
                }
            }
            base.Dispose();
        }
    }
}
