/*
 * Implements a single-shot flare gun. When it is turned on during a running simulation, it spawns
 * one Prjtl_Flr at its position, offsets it from the gun body, and pushes it along the gun's
 * rotation. HasFired blocks further shots until OnSimulationStop clears it. DirectionFactor, which
 * OnDirectionFlip toggles, sets the sign of the launch force.
 */
using System;
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Factories;
using VerticesEngine;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Audio;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Flare Gun",
        ContentPackType.BaseGame, ItemTypeGroup.Projectile, 0, 704, 96, 64)]
    public class Prjtl_FlrGn : BaseGameSandboxItem
    {
        private bool HasFired = false;
        public Prjtl_FlrGn(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Prjtl_FlrGn, position)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
                FarseerPhysics.ConvertUnits.ToSimUnits(64),
                FarseerPhysics.ConvertUnits.ToSimUnits(64),
                1f, FarseerPhysics.ConvertUnits.ToSimUnits(Position));

            PhysicCollider.Restitution = 0.25f;
        }

        protected override void OnSimulationStop()
        {
            HasFired = false;
            base.OnSimulationStop();
        }

        /// <summary>
        /// Holds 1 or -1. Each flip multiplies it by -1, and it scales the launch force.
        /// </summary>
        float DirectionFactor = 1;

        public override void OnDirectionFlip()
        {
            DirectionFactor *= -1f;
            base.OnDirectionFlip();
        }

        public override void TurnOn()
        {
            // The base switch-on logic runs every time, but a flare is launched only on the first
            // switch-on of a run.
            base.TurnOn();

            if (!HasFired && CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {
                HasFired = true;

                if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
                {
                    // The flare is created already running, so it joins the live simulation
                    // instead of waiting in edit mode.
                    Prjtl_Flr bullet = new Prjtl_Flr(CurrentLevel, Position) { SimulationStatus = SimulationStatus.Running };

                    // Push it out of the shooter
                    bullet.PhysicCollider.Position += FarseerPhysics.ConvertUnits.ToSimUnits(
                        new Vector2((float)Math.Cos(PhysicCollider.Rotation),
                        (float)Math.Sin(PhysicCollider.Rotation + 125f)) * 50f);

                    // Forward Force
                    bullet.PhysicCollider.ApplyForce(new Vector2(
                        (float)Math.Cos(PhysicCollider.Rotation),
                        (float)Math.Sin(PhysicCollider.Rotation)) * 5000f * DirectionFactor);
                }
            }
        }
    }
}
