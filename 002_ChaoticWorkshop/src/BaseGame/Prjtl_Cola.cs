/*
 * Cola can that pushes itself across the level once triggered. The constructor creates a companion
 * Prjtl_Cola_Trigger and ignores collisions with it. Update keeps that trigger 40 units out along
 * the can's rotated axis, and once the trigger reports IsTriggered during a running simulation, a
 * per-frame counter drives bursts of force, fizz particles, a looping spray sound and a fading
 * alpha. OnSimulationStart rewinds the counter and the trigger flag, and OnSimulationStop silences
 * the sound and hides the extra texture. Collisions play alternating metal hit sounds scaled by
 * impact speed.
 */
using System;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using ChaoticWorkshop.SDK.Static;
using VerticesEngine.Particles;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Cola", ContentPackType.BaseGame, ItemTypeGroup.Projectile, 64 * 16 - 1, 64 * 3 + 7, 32, 64)]
    public class Prjtl_Cola : BaseGameSandboxItem
    {
        
        /// <summary>
        /// Probe positioned by Update; its IsTriggered flag starts the spray.
        /// </summary>
        Prjtl_Cola_Trigger Trigger;

        SoundEffectInstance snd_spray;

        public Prjtl_Cola(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Prjtl_FireExtngshr, position)
        {
            count = 1;
            off = 1;
            SetMaterialType(ItemMaterialType.Metal);
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(38), ConvertUnits.ToSimUnits(64), 10f, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.05f;
            PhysicCollider.OnCollision += OnEntityCollision;
            Trigger = new Prjtl_Cola_Trigger(CurrentLevel, position);
            
            
            // The can never collides with its own trigger, so the trigger only reacts to other
            // bodies.
            PhysicCollider.IgnoreCollisionWith(Trigger.PhysicCollider);

            snd_spray = vxAudioManager.CreateInstance(BaseGameSoundEffects.FireExtSwoosh);

            // Extra overlay sprite, shown at full alpha while spraying and hidden on stop.
            AdditionalTextureSource = new Rectangle(64 * 15 + 31, 64 * 3 + 7, 32, 64);
        }
        

        /// <summary>
        /// Frames counted since the trigger fired; drives the spray schedule in Update.
        /// </summary>
        int count = 0;
        int off = 1;
        
        public override void Draw(vxCamera camera, string renderpass)
        {
            base.Draw(camera, renderpass);
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            // Reset together with the trigger flag so each run sprays from the start of the
            // schedule.
            count = 0;
            Trigger.IsTriggered = false;
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            snd_spray.IsLooped = false;
            snd_spray.Stop();
            AdditionalTextureAlpha = 0;
        }

        public override void Update()
        {
            // The trigger follows the can every frame, including while editing.
            Trigger.Position = Position + GetRotatedVector(Rotation - MathHelper.PiOver2) * 40;
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {
                if (Trigger.IsTriggered)
                {
                    count++;

                    // Spray windows are frames 1-149, 176-182 and 206-209, giving one long burst
                    // and two short sputters; from 210 on nothing matches and the sound stays
                    // stopped.
                    if (count < 150 || (count > 175 && count < 183) || (count > 205 && count < 210))
                    {
                        // Fades linearly with count: at count 105 the alpha is 1 - 105/210 = 0.5.
                        Alpha_Req = (1f - ((float)count / (210)));
                        Alpha = (1f - ((float)count / (210)));
                        AdditionalTextureAlpha = 1;
                        // dir is the rotation's unit vector (sin r, -cos r) and the force is
                        // applied opposite it with magnitude 3500; at rotation 0 the force is (0,
                        // 3500).
                        Vector2 dir = new Vector2((float)Math.Sin((PhysicCollider.Rotation)), -(float)Math.Cos((PhysicCollider.Rotation)));
                        dir.Normalize();
                        PhysicCollider.ApplyForce(dir * -(3500));

                        // Volume follows the global sound-effect volume and the scene's transition
                        // alpha.
                        snd_spray.Volume = vxAudioManager.SoundEffectVolume * CurrentScene.TransitionAlpha;

                        if (snd_spray.State != SoundState.Playing)
                        {
                            // Play failures are swallowed, so the can keeps being pushed without
                            // sound.
                            try
                            {
                                snd_spray.IsLooped = true;
                                snd_spray.Play();
                            }
                            catch
                            {

                            }
                           
                        }
                        int divideFactor = 6;
                        // A fizz particle spawns every sixth counted frame, for example at 6, 12
                        // and 18.
                        if (count % divideFactor == 0)
                        {
                            off *= -1;
                            CurrentLevel.ParticleSystem.SpawnParticle(BaseGameParticles.CokeFizzParticle, this);
                        }
                        
                    }
                    else
                    {
                        // Between windows and after the last one the spray sound is silenced.
                        snd_spray.Stop();
                    }
                }
            }
            base.Update();
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            var entity = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);

            if (entity != null)
            {
                // Returning false from a Farseer OnCollision handler cancels the contact, so the
                // can passes through sensors.
                if (entity.IsSensor)
                {
                    return false;
                }
            }

            float volume = SoundFXExtension.VolumeFromImpact(Velocity.Length());
            // Pitch is speed/10 clamped to 0-1 and then divided by 3, so it tops out at 1/3; below
            // 0.25, that is under speed 7.5, the contact still happens but no sound plays.
            float pitch = MathHelper.Clamp(Velocity.Length() / 10, 0f, 1f) / 3;

            if (pitch < 0.25f)
            {
                return true;
            }
            BounceCount++;
            // BounceCount cycles through the four hit sounds so that consecutive impacts sound
            // different.
            switch (BounceCount % 4)
            {
                case 1:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit1, pitch, volume);
                    break;
                case 2:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit2, pitch, volume);
                    break;
                case 3:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit3, pitch, volume);
                    break;
                default:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit4, pitch, volume);
                    break;
            }
            return true;
        }

    }
}
