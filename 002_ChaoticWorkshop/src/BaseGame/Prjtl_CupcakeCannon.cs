/*
 * Electric cannon that fires cupcake particles while it is switched on during a running
 * simulation. Update counts frames, and on every 15th frame it spawns a Cupcake particle from the
 * level's particle system and plays a fire sound, stopping after MaxBallCount shots.
 * OnSimulationStop resets both counters so the next run can fire a full volley again.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Particles;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Cupcake Cannon", ContentPackType.BaseGame, ItemTypeGroup.Projectile, 64 * 17, 0, 100, 64)]
    public class Prjtl_CupcakeCannon : BaseGameSandboxItem
    {
        /// <summary>
        /// Shots fired this run, capped by MaxBallCount.
        /// </summary>
        int ballCount = 0;
        /// <summary>
        /// Frames since the last shot; wraps back to 0 at 15.
        /// </summary>
        int timeCount = 0;
        int MaxBallCount = 20;

        public Prjtl_CupcakeCannon(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Prjtl_CupcakeCannon, position, false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(100), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;
            IsElectricItem = true;

        }

        public override void Update()
        {
            base.Update();
            // All three conditions are checked every frame, so switching off mid-run pauses the
            // timer where it is.
            if (IsOn && ballCount < MaxBallCount && CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {
                timeCount++;

                // With a 15-frame interval and 20 shots, a full volley takes 300 frames of running
                // while switched on.
                if (timeCount == 15)
                {
                    ballCount++;
                    timeCount = 0;
                    CurrentLevel.ParticleSystem.SpawnParticle(BaseGameParticles.Cupcake, this);
                    // BounceCount is reused here as a shot counter to vary the fire sound.
                    BounceCount++;
                    switch (BounceCount % 3)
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

        public override void OnDirectionFlip()
        {
            base.OnDirectionFlip();
        }


        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            // Without this reset a later run would start with the cap already reached and fire
            // nothing.
            ballCount = 0;
            timeCount = 0;
        }
    }
}
