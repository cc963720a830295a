using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework;
using System;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using FarseerPhysics.Dynamics;
using VerticesEngine.Utilities;
using Microsoft.Xna.Framework.Audio;
using VerticesEngine.Audio;
using VerticesEngine.Graphics.Animation;
using FarseerPhysics;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// A small kinematic sensor circle, radius 0.25 in simulation units and ignoring gravity, that
    /// rides on a propane tank. Its body is never drawn; it shows only the fire animation. Its
    /// first contact sets IsTriggered, which the tank polls in Update.
    /// </summary>
    public class Prjtl_PropaneTank_Trigger : BaseGameSandboxItem
    {
        public bool IsTriggered = false;

        /// <summary>
        /// This is static, so every trigger shares one animation definition.
        /// </summary>
        public static vxAnimationSprite2D FireAnimation = new vxAnimationSprite2D(ChaoticCore.Animations.FireAnimationSprite, 
            5, 1, 5, new Vector2(0,0), 0.075f);

        public Prjtl_PropaneTank_Trigger(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, ItemTypes.Prjtl_PropaneTank_Trigger, position, true)
        {
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, 0.25f, 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Kinematic;
            PhysicCollider.Mass = 0.01f;
            PhysicCollider.IgnoreGravity = true;
            SetInitialSensorState(true);
            HasLockTexture = false;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.OnCollision += OnEntityCollision;
            PhysicCollider.IgnoreGravity = true;
            Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Brick, Color.Gray, 1);
            DoDraw = false;
            IsLocked = false;
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            StopAnimation();
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            var m = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);

            // Only the first contact in a run starts the fire. The tank resets IsTriggered when
            // the simulation starts.
            if(!IsTriggered)
            {
                IsTriggered = true;
                AnimationScale = 0.5f;
                PlayAnimation(FireAnimation);
            }

            return true;

        }

        public override void PreDraw(string renderpass)
        {
            
        }

        /// <summary>
        /// This draws only the current animation, never the body texture.
        /// </summary>
        public override void Draw(vxCamera camera, string renderpass)
        {
            DrawAnimation();
        }

        public override void PostDraw(string renderpass)
        {
            
        }
    }

    /// <summary>
    /// An explosive propane tank, a 32x64 metal box welded to its trigger. Once the trigger fires
    /// during a running simulation, Update counts frames and applies thrust on a fixed schedule. It
    /// spawns smoke and loops a spray sound while thrusting, and calls Explode when the count
    /// passes 175. Reaching maximum temperature also explodes it. Start and stop reset the count,
    /// the trigger and the animations, and stop the sound.
    /// </summary>
    [vxRegisterAsSandboxEntity("Propane Tank", ContentPackType.BaseGame, ItemTypeGroup.Projectile, 1163, 474, 32, 64, EntityType.Neutral)]
    public class Prjtl_PropaneTank : ChaoticBaseExplosiveItem
    {
        Prjtl_PropaneTank_Trigger Trigger;

        vxAnimationSprite2D mainAnimation;

        public Prjtl_PropaneTank(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, position, true)
        {
            SetMaterialType(ItemMaterialType.Metal);
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(32), ConvertUnits.ToSimUnits(64), 10, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.05f;
            PhysicCollider.OnCollision += OnEntityCollision;
            ScoreValue = 100;
            ScoreColour = Color.Orange;
            IsExplosive = true;

            Trigger = new Prjtl_PropaneTank_Trigger(CurrentLevel, position);
            // Without this, the tank's own body would touch the sensor and set the trigger at
            // once.
            PhysicCollider.IgnoreCollisionWith(Trigger.PhysicCollider);

            // The weld keeps the trigger attached. Update also repositions it every frame.
            FarseerPhysics.Factories.JointFactory.CreateWeldJoint(PhysicsSimulation, PhysicCollider, Trigger.PhysicCollider, Vector2.UnitY * -ConvertUnits.ToSimUnits(64), Vector2.Zero, false);
            snd_spray = vxAudioManager.CreateInstance(BaseGameSoundEffects.FireExtSwoosh);

            mainAnimation = new vxAnimationSprite2D(new Rectangle(0, 1422, 320, 78), 5, 1, 5, new Vector2(0, 32), 0.1f);

            this.MaxTemperatureReached += (e, h) =>
            {
                Explode(this);
            };
        }

        private int count = 1;
        private int off = 1;

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();

            // Each run starts with the count at zero and the trigger cleared, so the thrust
            // schedule replays from the beginning.
            count = 0;
            Trigger.IsTriggered = false;
            StopAnimation();
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();

            snd_spray.IsLooped = false;
            snd_spray.Stop();
            Trigger.StopAnimation();
            StopAnimation();
        }

        private SoundEffectInstance snd_spray;

        public override void Update()
        {
            // The trigger sits 40 units along the vector GetRotatedVector returns for Rotation -
            // PiOver2, and it turns with the tank.
            Trigger.Position = Position + GetRotatedVector(Rotation-MathHelper.PiOver2) * 40;
            Trigger.Rotation = Rotation;

            if(CurrentLevel.SimulationStatus == SimulationStatus.Running && Trigger.IsTriggered)
            {
                count++;

                // Thrust runs on counts 1 to 149, 176 to 182 and 206 to 209. Counts 150 to 175 and
                // the other gaps go to the else branch, which stops the sound.
                if (count < 150 || (count > 175 && count < 183) || (count > 205 && count < 210))
                {
                    Vector2 impulseForce = new Vector2((float)Math.Sin(PhysicCollider.Rotation), -(float)Math.Cos(PhysicCollider.Rotation));

                    impulseForce.Normalize();

                    // (sin r, -cos r) times -3500 gives a force of 3500 along (-sin r, cos r). At
                    // rotation 0 that is (0, 3500).
                    PhysicCollider.ApplyForce(impulseForce * -3500);

                    // The volume follows the global effect volume and fades with the scene
                    // transition.
                    snd_spray.Volume = vxAudioManager.SoundEffectVolume * CurrentScene.TransitionAlpha;

                    if (snd_spray.State != SoundState.Playing)
                    {
                        // Exceptions from starting playback are swallowed, so a sound failure does
                        // not stop the physics update.
                        try
                        {
                            snd_spray.IsLooped = true;
                            snd_spray.Play();
                        }
                        catch
                        {

                        }
                    }

                    int skip = 6;
                    // Smoke spawns every sixth counted frame, at counts 6, 12, 18 and so on.
                    if (count % skip == 0)
                    {
                        off *= -1;
                        CurrentLevel.ParticleSystem.SpawnParticle(ParticleTypes.ExtngshrSmoke, this);
                    }

                    // The first thrust frame past 175 is count 176, which calls Explode.
                    if (count > 175)
                    {
                        Explode(this);
                    }
                }
                
                else
                {
                    snd_spray.Stop();
                }
            }
            

            base.Update();
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            var ent = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);

            // Returning false disables the Farseer contact, so sensors neither collide with the
            // tank nor play a sound.
            if (ent != null && ent.IsSensor)
            {
                return false;
            }

            float volume = -0.25f;

            // The speed is divided by 10, clamped to 0 to 1, then divided by 3, so the value tops
            // out at 1/3. The 0.25 threshold therefore needs a speed of at least 7.5.
            var impactVelocity = MathHelper.Clamp(Velocity.Length() / 10, 0, 1) / 3;

            //Cue sound
            if (impactVelocity >= 0.25f)
            {
                BounceCount++;

                // Successive hard impacts cycle through four hit sounds, with remainders 1, 2, 3
                // and then 0 for the fourth.
                switch (BounceCount % 4)
                {
                    case 1:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit1, impactVelocity, volume);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit2, impactVelocity, volume);
                        break;
                    case 3:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit3, impactVelocity, volume);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit4, impactVelocity, volume);
                        break;
                }

            }

            return true;
        }

        /// <summary>
        /// This has the (object, EventArgs) event-handler shape and calls Explode on this tank.
        /// </summary>
        private void ExplodeOnEvent(object e, EventArgs h)
        {
            Explode(this);
        }
    }
}
