/*
 * Implements a fire extinguisher projectile that thrusts itself and puffs smoke in timed bursts
 * once its trigger touches something. The extinguisher owns an invisible, gravity-free sensor
 * circle, the trigger, and moves it each Update to a point 40 units from its own position. The
 * trigger's collision handler sets IsTriggered, and the extinguisher reads that flag to run its
 * spray sequence. OnSimulationStart clears the flag and resets the burst counter, and
 * OnSimulationStop silences the looping spray sound.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Particles;
using VerticesEngine.UI;
using VerticesEngine.Utilities;
using FarseerPhysics;

namespace ChaoticWorkshop.BaseGame
{
    public class Prjtl_FireExtngshr_Trigger : BaseGameSandboxItem
    {
        /// <summary>
        /// Set by the collision handler below; the owning extinguisher clears it at simulation
        /// start.
        /// </summary>
        public bool IsTriggered;

        public Prjtl_FireExtngshr_Trigger(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Prjtl_FireExtngshr_Trigger, position, true)
        {
            // The radius of 0.25 is given directly in sim units, unlike the pixel sizes converted
            // elsewhere.
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateCircle(PhysicsSimulation, .25f, 1f, ConvertUnits.ToSimUnits(Position));
            SetInitialSensorState(true);
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.OnCollision += new OnCollisionEventHandler(PhysicsBody_OnCollision);
            PhysicCollider.IgnoreGravity = true;

            // The outline texture is built from the circle shape, but DoDraw and the empty draw
            // overrides keep the trigger from being drawn.
            Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Border, Color.Gray);

            HasLockTexture = false;
            DoDraw = false;
        }

        private bool PhysicsBody_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // Triggers on any non-broken item other than a fire extinguisher, or on any static
            // body that maps to no item.
            var item = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);
            if (item != null)
            {
                if (item.ItemType != ItemTypes.Prjtl_FireExtngshr.ToString())
                {
                    if (item.ItemPhysicalState != ItemPhysicalState.Broken)
                    {
                        IsTriggered = true;
                    }
                }
            }
            else if (fixtureB.Body.IsStatic)
            {
                IsTriggered = true;
            }
            return true;
        }

        public override void PreDraw(string renderpass)
        {

        }

        public override void Draw(vxCamera camera, string renderpass)
        {

        }
        public override void PostDraw(string renderpass)
        {

        }
    }

    [vxRegisterAsSandboxEntity("Fire Extinguisher", ContentPackType.BaseGame, ItemTypeGroup.Projectile, textureX: 344, textureY: 576, width: 48, height: 64)]
    public class Prjtl_FireExtngshr : BaseGameSandboxItem
    {
        Prjtl_FireExtngshr_Trigger Trigger;

        SoundEffectInstance snd_spray;

        public Prjtl_FireExtngshr(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Prjtl_FireExtngshr, position)
        {
            SetMaterialType(ItemMaterialType.Metal);
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(38), ConvertUnits.ToSimUnits(64), 10f, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.05f;
            PhysicCollider.OnCollision += new OnCollisionEventHandler(OnEntityCollision);

            Trigger = new Prjtl_FireExtngshr_Trigger(CurrentLevel, position);
            // Stops the extinguisher's own body from touching its trigger and setting it off.
            PhysicCollider.IgnoreCollisionWith(Trigger.PhysicCollider);

            snd_spray = vxAudioManager.CreateInstance(BaseGameSoundEffects.FireExtSwoosh);
        }

        /// <summary>
        /// count starts at 1 but is reset to 0 at each simulation start; it counts running,
        /// triggered updates and times the spray bursts.
        /// </summary>
        int count = 1, off = 1;

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            count = 0;
            Trigger.IsTriggered = false;
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            snd_spray.IsLooped = false;
            snd_spray.Stop();
        }

        public override void Update()
        {
            // Keeps the trigger 40 units from the body, along the direction GetRotatedVector gives
            // for Rotation minus a quarter turn.
            Trigger.Position = (Position) + GetRotatedVector(Rotation - MathHelper.PiOver2) * 40;
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running && Trigger.IsTriggered)
            {
                count++;

                // count is incremented first, so the three bursts cover counts 1 through 149, 176
                // through 182 and 206 through 209; between and after them the sound is stopped and
                // no force is applied.
                if (count < 150
                    || count > 175 && count < 183
                    || count > 205 && count < 210
                    )
                {
                    // (sin, -cos) of the rotation is a unit vector, and the factor -3500 pushes
                    // opposite it; at rotation 0 the force is (0, 3500).
                    Vector2 force = new Vector2((float)Math.Sin(PhysicCollider.Rotation), -(float)Math.Cos(PhysicCollider.Rotation));
                    force.Normalize();
                    PhysicCollider.ApplyForce(force * -3500);

                    // Volume follows the sound-effect setting and fades with the scene transition.
                    snd_spray.Volume = vxAudioManager.SoundEffectVolume * CurrentScene.TransitionAlpha;

                    if (snd_spray.State != SoundState.Playing)
                    {
                        // Play failures are swallowed, and the spray then carries on without
                        // sound.
                        try
                        {
                            snd_spray.IsLooped = true;
                            snd_spray.Play();
                        }
                        catch { }
                    }

                    int rate = 6;

                    // One smoke particle is spawned on every 6th counted update, e.g. at counts 6,
                    // 12 and 18.
                    if (count % rate == 0)
                    {
                        off *= -1;
                        CurrentLevel.ParticleSystem.SpawnParticle(ParticleTypes.ExtngshrSmoke, this);
                    }
                }
                else
                {
                    snd_spray.Stop();
                }
            }
            base.Update();
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            var item = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);
            if (item != null)
            {
                // Returning false for sensor items disables the contact, so the extinguisher
                // passes through them silently.
                if (item.IsSensor)
                {
                    return false;
                }
            }

            float playbackVol = 1f;
            // Speed is capped at 10 and divided by 10, then by 3, so volume ranges from 0 to 1/3;
            // e.g. a speed of 9 gives 0.3 and plays, while any speed under 7.5 gives less than
            // 0.25 and stays silent but keeps the contact.
            float vol = MathHelper.Clamp(Velocity.Length() / 10, 0, 1) / 3;

            if (vol < 0.25f)
            {
                return true;
            }

            // Incremented before the switch, so successive audible hits cycle through the four
            // metal sounds.
            BounceCount++;

            switch (BounceCount % 4)
            {
                case 1:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit1, vol, playbackVol);
                    break;
                case 2:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit2, vol, playbackVol);
                    break;
                case 3:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit3, vol, playbackVol);
                    break;
                default:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit4, vol, playbackVol);
                    break;
            }

            return true;
        }
    }
}
