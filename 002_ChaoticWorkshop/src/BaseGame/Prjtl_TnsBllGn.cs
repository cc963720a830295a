/*
 * Implements an electric tennis-ball cannon. While it is on in a running simulation, it fires one
 * Ball_TennisBall every 10 Update calls until MaxBallCount balls have been fired. Each shot
 * creates the ball at the cannon's position, makes the cannon ignore collisions with it, nudges it
 * out along the barrel, and applies a forward force signed by FlipFactor. Each shot also plays one
 * of four firing sounds in turn. OnSimulationStop resets both counters so the next run fires a
 * full batch again.
 */
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Factories;
using VerticesEngine.Graphics.Animation;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Input;
using FarseerPhysics.Dynamics;
using VerticesEngine.Screens;
using VerticesEngine.Graphics;
using VerticesEngine.Audio;
using System;
using ChaoticWorkshop.SDK.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Tennisball Cannon",
        ContentPackType.BaseGame, ItemTypeGroup.Projectile, 0, 832, 100, 64)]
    public class Prjtl_TnsBllGn : BaseGameSandboxItem
    {
        /// <summary>
        /// Counts the balls fired in the current run and is compared against MaxBallCount.
        /// </summary>
        private int ballCount;
        /// <summary>
        /// Counts the updates since the last shot and is reset to 0 on every shot.
        /// </summary>
        private int timeCount;
        public Prjtl_TnsBllGn(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Prjtl_TnsBllGn, position)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
                FarseerPhysics.ConvertUnits.ToSimUnits(100),
                FarseerPhysics.ConvertUnits.ToSimUnits(64),
                1f, FarseerPhysics.ConvertUnits.ToSimUnits(Position));

            PhysicCollider.Restitution = 0.25f;

            IsElectricItem = true;
        }

        /// <summary>
        /// With 10 updates per shot, the 20-ball limit is reached after 200 running updates.
        /// </summary>
        int MaxBallCount = 20;

        public override void Update()
        {
            base.Update();

            if (IsOn && ballCount < MaxBallCount)
            {
                if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
                {
                    timeCount += 1;

                    // The counter starts at 0, so the first shot comes on the 10th running update
                    // after switch-on.
                    if(timeCount == 10)
                    {
                        ballCount++;

                        timeCount = 0;

                        var Ball = new Ball_TennisBall(CurrentLevel, Position, true)
                        { DoCreationAnimation = false };

                        // The ball spawns inside the cannon's body. Ignoring collisions between
                        // them keeps the cannon from knocking it aside.
                        PhysicCollider.IgnoreCollisionWith(Ball.PhysicCollider);

                        // Marked running so the new ball simulates immediately instead of sitting
                        // in edit mode.
                        Ball.SimulationStatus = SimulationStatus.Running;

                        // Push it out of the shooter
                        Ball.PhysicCollider.Position += FlipFactor * FarseerPhysics.ConvertUnits.ToSimUnits(
                            new Vector2((float)Math.Cos(PhysicCollider.Rotation),
                            (float)Math.Sin(PhysicCollider.Rotation + 125f)) * 50f);

                        // Forward Force
                        Ball.PhysicCollider.ApplyForce(new Vector2(
                            (float)Math.Cos(PhysicCollider.Rotation),
                            (float)Math.Sin(PhysicCollider.Rotation)) * 2500f * FlipFactor);

                        // Play the Sound
                        BounceCount++;
                        // The four sounds rotate by count: remainders 1 to 3 pick sounds 1 to 3,
                        // and remainder 0, as on the 4th shot, picks sound 4.
                        switch (BounceCount % 4)
                        {
                            case 1:
                                vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallGunFire1);
                                break;
                            case 2:
                                vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallGunFire2);
                                break;
                            case 3:
                                vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallGunFire3);
                                break;
                            default:
                                vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallGunFire4);
                                break;
                        }
                    }
                }
            }
        }

        public override void OnDirectionFlip()
        {
            base.OnDirectionFlip();
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();

            // Both counters go back to 0 so the next run starts with a full 20 shots and a full
            // 10-update delay.
            ballCount = 0;
            timeCount = 0;
        }
    }
}
