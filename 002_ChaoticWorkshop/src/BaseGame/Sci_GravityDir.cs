/*
 * Lets sandbox items steer world gravity. During Update, each switched-on item adds its facing
 * direction to static totals shared by all instances. PreDraw sets the simulation's gravity to the
 * average of those directions scaled by 20, and PostDraw resets the totals for the next frame.
 * This needs every Update to run before the PreDraw calls and the reset to come after them.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Utilities;
using FarseerPhysics;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Gravity Direction", ContentPackType.BaseGame, ItemTypeGroup.Science, textureX: 400, textureY: 832, width: 72, height: 72)]
    public class Sci_GravityDir : BaseGameSandboxItem
    {
        /// <summary>
        /// Shared by all instances and rebuilt every frame.
        /// </summary>
        static Vector2 runningGravity = Vector2.Zero;
        static float runningCount = 0;

        float TotalTime;

        public Sci_GravityDir(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Sci_GravityDir, position)
        {
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateCircle(PhysicsSimulation, .5f, 1f, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.FixedRotation = true;

            AdditionalTextureSource = new Rectangle(400 + 72, 832, 72, 72);
            AdditionalTextureAlpha = 0;
            IsElectricItem = true;
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            AdditionalTextureAlpha = 0;
            TotalTime = 0;
        }

        public override void Update()
        {
            base.Update();

            if (IsOn)
            {
                TotalTime += vxTime.ElapsedTime;
                // Pulses the overlay alpha between 0 and 1 as (1 + sin(3t)) / 2.
                AdditionalTextureAlpha = (float)((1 + Math.Sin(TotalTime * 3)) / 2);
                runningCount++;
                // (-sin, cos) of the rotation is (0, 1) at rotation 0, the same direction as the
                // default gravity.
                runningGravity += new Vector2(-(float)Math.Sin(Rotation), (float)Math.Cos(Rotation));
            }
        }

        public override void PreDraw(string renderpass)
        {
            base.PreDraw(renderpass);
            // Directions are averaged but not normalized: items at rotation 0 and at a quarter
            // turn give ((0, 1) + (-1, 0)) / 2 * 20 = (-10, 10).
            if (runningCount > 0)
            {
                // Gravity is the average of the active items' directions, strength 20; every
                // instance sets the same value.
                PhysicsSimulation.Gravity = runningGravity / runningCount * 20;
            }
            else
            {
                // With no active item, gravity falls back to (0, 20).
                PhysicsSimulation.Gravity = Vector2.UnitY * 20;
            }
        }

        public override void PostDraw(string renderpass)
        {
            runningCount = 0;
            runningGravity = Vector2.Zero;
            base.PostDraw(renderpass);
        }
    }
}
