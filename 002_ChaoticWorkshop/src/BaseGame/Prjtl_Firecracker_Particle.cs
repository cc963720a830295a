/*
 * Self-propelled explosive launched by Prjtl_FirecrackerLauncher. Because it is created mid-run,
 * its constructor marks it as already running and gives it a dynamic body. Each running Update
 * applies thrust along its rotation, puffs smoke and keeps a looping swoosh playing until LifeSpan
 * frames have passed; then it explodes and marks itself for disposal. If the simulation stops
 * first, it is disposed without exploding.
 */
using System;
using VerticesEngine;
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics.Contacts;
using VerticesEngine.Input;
using Microsoft.Xna.Framework.Input;
using VerticesEngine.Graphics.Animation;
using VerticesEngine.Graphics;
using FarseerPhysics.Dynamics;
using VerticesEngine.Audio;
using Microsoft.Xna.Framework.Audio;
using VerticesEngine.Particles;
using ChaoticWorkshop.SDK.Entities;

namespace ChaoticWorkshop.BaseGame
{
    public class Prjtl_Firecracker_Particle : ChaoticBaseExplosiveItem
    {
        int smokeParticleCounter = 0;
        /// <summary>
        /// Frames of thrust before exploding; 150 frames give 25 smoke puffs at one every six
        /// frames.
        /// </summary>
        public int LifeSpan = 150;

        /// <summary>
        /// Force magnitude applied on each thrusting frame.
        /// </summary>
        public int Thrust = 3000;
        SoundEffectInstance snd_spray;

        public Prjtl_Firecracker_Particle(ChaoticBaseLevelScene level, Vector2 position) : base(level, position, true)
        {
            SetItemTypeSilently(ItemTypes.Prjtl_FirecrackerLauncher.ToString());
            IsExplosive = true;

            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(46), ConvertUnits.ToSimUnits(72), 10f, ConvertUnits.ToSimUnits(Position));
            // Dynamic so that thrust and gravity move it.
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.UserData = this;
            PhysicCollider.FixedRotation = false;
            PhysicCollider.Restitution = 0.015f;
            
            DiaSourceRectangle = Rectangle.Empty;
            // Set directly because the particle is spawned after the run has begun.
            SimulationStatus = SimulationStatus.Running;
            
            SelectionState = vxSelectionState.None;
            DiaAlphaReq = 0;
            DiaAlpha = 0;

            snd_spray = vxAudioManager.CreateInstance(BaseGameSoundEffects.FireExtSwoosh);
        }

        public override void Update()
        {

            if (CurrentLevel.SimulationStatus == SimulationStatus.Running && smokeParticleCounter < LifeSpan)
            {
                // dir is (-sin r, cos r) and the force is its negation times Thrust; at rotation 0
                // the force is (0, -3000).
                Vector2 dir = new Vector2(-(float)Math.Sin((PhysicCollider.Rotation)), (float)Math.Cos((PhysicCollider.Rotation)));
                dir.Normalize();
                PhysicCollider.ApplyForce(dir * (-Thrust));
                smokeParticleCounter++;
                // Smoke spawns every sixth thrusting frame.
                if (smokeParticleCounter % 6 == 0)
                {
                    CurrentLevel.ParticleSystem.SpawnParticle(ParticleTypes.Smoke, this);
                }

                // Volume follows the global sound-effect volume and the scene's transition alpha.
                snd_spray.Volume = vxAudioManager.SoundEffectVolume * CurrentScene.TransitionAlpha;
                if (snd_spray.State != SoundState.Playing)
                {
                    // Play errors are ignored, so thrust continues without sound.
                    try
                    {
                        snd_spray.IsLooped = true;
                        snd_spray.Play();
                    }
                    catch
                    {

                    }

                }


            }
            else if (CurrentLevel.SimulationStatus != SimulationStatus.Running)
            {
                // Stopping the simulation removes the firecracker without an explosion.
                MarkForDisposal();
                snd_spray.Stop();
            }
            else if (smokeParticleCounter >= LifeSpan)
            {
                // Once its life is spent it explodes, then is marked for disposal and its sound
                // stopped.
                Explode(this);

                MarkForDisposal();
                snd_spray.Stop();
            }
            else
            {
                snd_spray.Stop();
            }

            base.Update();
        }
        protected override void OnSimulationStop()
        {
            // The body is made static before the base stop logic, and the firecracker is marked
            // for disposal.
            PhysicCollider.BodyType = BodyType.Static;
            base.OnSimulationStop();
            snd_spray.Stop();
            MarkForDisposal();
        }
    }
}
