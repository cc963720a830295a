/*
 * Defines a rope joint that holds two bodies no farther apart than their starting distance, then
 * releases them three seconds into a running simulation. CreateJoint builds the rope when the
 * joint is valid. The first simulation start fixes the rope length from the bodies' separation.
 * Update counts down and disables the joint when the time runs out. PreSave writes the current
 * length into UserDefinedData03.
 */
using System;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Time Release", ContentPackType.BaseGame, ItemTypeGroup.Joints, 480, 576, 48, 48, EntityType.Compound)]
    public class Joints_TimeRelease : ChaoticBaseJoint
    {
        /// <summary>
        /// Gives a typed view of the base Joint. The cast yields null when Joint is null and throws
        /// if Joint holds a different joint type.
        /// </summary>
        RopeJoint RopeJoint { get => (RopeJoint)Joint; set => Joint = value; }
        public Joints_TimeRelease(ChaoticBaseLevelScene level, Vector2 position) : base(level, position)
        {
            Init();
        }

        public Joints_TimeRelease(ChaoticBaseLevelScene level, World world, Vector2 position, Body body1, Body body2, float Extention) : base(level, position, body1, body2, true)
        {
            // Adds Extention to the rope's current maximum length.
            RopeJoint.MaxLength += Extention;
            Init();
        }

        public void Init()
        {
            JointColor = Color.DarkOrange;
            UseLineBatch = false;
        }
        /// <summary>
        /// FirstSet makes the length get measured only on the first start. CountDown is the time
        /// left before release.
        /// </summary>
        bool FirstSet = true;
        float CountDown = 3.0f;
        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            // If no rope was created, the item removes its joint and disposes itself instead of
            // starting.
            if (RopeJoint == null)
            {
                ClearJoint();
                Dispose();
                return;
            }
            if (FirstSet)
            {
                // The current distance between the bodies becomes the rope limit. For example,
                // bodies at (0,0) and (3,4) give a length of 5.
                RopeJoint.MaxLength = Vector2.Subtract(body1.Position, body2.Position).Length();
            }
            BrokenDistance = RopeJoint.MaxLength;
            FirstSet = false;
            // The countdown is reset on every start, so each run releases after the full three
            // seconds.
            CountDown = 3.0f;
        }

        public override void Update()
        {
            base.Update();
            if (SimulationStatus == SimulationStatus.Running)
            {
                // The outer check stops the subtraction once the joint has been disabled. The
                // joint switches off on the first update where CountDown reaches zero or goes
                // below it.
                if (CountDown > 0.0f)
                {
                    CountDown -= vxTime.ElapsedTime;
                    if (CountDown <= 0.0f)
                    {
                        Joint.Enabled = false; 
                    }
                    Console.WriteLine(CountDown);
                }
            }
        }
        public override void CreateJoint()
        {
            var world = CurrentLevel.PhysicsSimulation;
            // Both anchors sit at the body origins, and the joined bodies do not collide with each
            // other.
            if (IsJointValid)
            {
                RopeJoint = new RopeJoint(body1, body2, Vector2.Zero, Vector2.Zero, false);
                world.AddJoint(RopeJoint);
            }
            base.CreateJoint();
        }

        public override void Dispose()
        {
            if (RopeJoint != null)
            {
                // The rope is removed from the physics world before the base class disposes the
                // item.
                PhysicsSimulation.RemoveJoint(RopeJoint);
            }
            base.Dispose();
        }

        public override void PreSave()
        {
            base.PreSave();
            if (RopeJoint != null)
            {
                // The length is stored as text.
                UserDefinedData03 = RopeJoint.MaxLength.ToString();
            }
        }
    }
}
