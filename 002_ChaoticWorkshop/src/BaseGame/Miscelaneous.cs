/*
 * Defines pinball-style sandbox pieces: a round bouncer, a triangular bouncer, and a flipper made
 * of a rectangular paddle pinned to an invisible mount. Both bouncers have restitution 0 while
 * editing and restitution 3 while the simulation runs. On a hit during a run they raise an overlay
 * alpha to 1 and spawn a score particle, and the alpha then fades by 0.05 per update. The flipper
 * creates its own mount and links the two with a revolute joint at the paddle's end plus an angle
 * joint, and both joints are enabled only while running. A paddle contact calls the mount's
 * OnContact, which swings the mount off its resting angle for a few updates.
 */
using System.Linq;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Pinball Bouncer", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 272, 576, 72, 72, EntityType.Generic)]
    public class PinBall_Bouncer : BaseGameSandboxItem
    {
        public static Microsoft.Xna.Framework.Graphics.Texture2D Texture_Glow;
        public PinBall_Bouncer(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.PinBall_Bouncer, position, false)
        {
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, 1f, 1f, FarseerPhysics.ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0f;
            PhysicCollider.OnCollision += OnEntityCollision;
            // Source rectangle of the overlay sprite, the same 72 by 72 size as the item's sprite
            // rectangle.
            AdditionalTextureSource = new Rectangle(272, 720, 72, 72);
            ScoreValue = 10;
            ScoreColour = Color.DeepSkyBlue;
        }
        /// <summary>
        /// The generic start sound plays only when requested, but the bouncer sound plays every
        /// time.
        /// </summary>
        public override void PlaySound(bool PlayStartSound)
        {
            if (PlayStartSound)
            {
                base.PlaySound(PlayStartSound);
            }
            vxAudioManager.PlaySound(this, BaseGameSoundEffects.PinballBouncer);
        }
        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            // Contacts involving a sensor are cancelled by returning false, so they make no sound
            // and no score.
            if (fixtureA.IsSensor || fixtureB.IsSensor)
                return false;
            PlaySound(false);
            // The glow and the score particle only happen while running. Contacts during editing
            // just play the sound.
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {
                AdditionalTextureAlpha = 1;
                CurrentLevel.ParticleSystem.SpawnParticle(ParticleTypes.Score, this);
            }
            return true;
        }

        protected override void OnSimulationStart()
        {
            // Restitution above 1 sends a body away faster than it arrived; with 3, the outgoing
            // speed is about three times the incoming speed.
            PhysicCollider.Restitution = 3.0f;
            base.OnSimulationStart();
        }
        protected override void OnSimulationStop()
        {
            // Setting restitution back to 0 stops the bouncer from launching things while the
            // level is being edited.
            PhysicCollider.Restitution = 0.0f;
            base.OnSimulationStop();
        }

        public override void Update()
        {
            // The alpha falls from 1 to 0 over 20 updates and is clamped so it never goes
            // negative.
            AdditionalTextureAlpha -= 0.05f;
            AdditionalTextureAlpha = MathHelper.Max(AdditionalTextureAlpha, 0);
            base.Update();
        }
    }
    [vxRegisterAsSandboxEntity("Pinball Flipper", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 1266, 1151, 109, 48, EntityType.Generic)]
    public class PinBall_Flipper : BaseGameSandboxItem
    {
        /// <summary>
        /// Paddle length in display units. The body is 72 by 24.
        /// </summary>
        int width;
        PinBall_FlipperMount mount;

        FarseerPhysics.Dynamics.Joints.RevoluteJoint pinJoint;
        FarseerPhysics.Dynamics.Joints.AngleJoint aj;
        public PinBall_Flipper(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.PinBall_Flippers, position, true)
        {
            width = 72;
            SetMaterialType(ItemMaterialType.Metal);
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateRectangle(PhysicsSimulation, FarseerPhysics.ConvertUnits.ToSimUnits(width), FarseerPhysics.ConvertUnits.ToSimUnits(24), 1f, FarseerPhysics.ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.OnCollision += OnEntityCollision;
            mount = new PinBall_FlipperMount(level, position);
            // The pivot sits at the paddle's left end, at minus half the width (-36 display
            // units), and at the mount's centre.
            pinJoint = FarseerPhysics.Factories.JointFactory.CreateRevoluteJoint(PhysicsSimulation, PhysicCollider, mount.PhysicCollider, FarseerPhysics.ConvertUnits.ToSimUnits(-Vector2.UnitX*width/2), Vector2.Zero);
            // The angle joint ties the paddle's angle to the mount's, so rotating the mount swings
            // the paddle.
            aj = FarseerPhysics.Factories.JointFactory.CreateAngleJoint(PhysicsSimulation, PhysicCollider, mount.PhysicCollider);
            // Both joints stay off while editing, so the two bodies are not constrained then.
            aj.Enabled = false;
            pinJoint.Enabled = false;
        }

        public override void PlaySound(bool PlayStartSound)
        {
            if (PlayStartSound)
            {
                base.PlaySound(PlayStartSound);
            }
            vxAudioManager.PlaySound(this, BaseGameSoundEffects.PinballBouncer);
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            PlaySound(false);
            // Triggers the mount's short swing, which the angle joint passes on to the paddle.
            mount.OnContact();
            CurrentLevel.ParticleSystem.SpawnParticle(ParticleTypes.Score, this);
            return base.OnEntityCollision(fixtureA, fixtureB, contact);
        }

        public override void OnDirectionFlip()
        {
            base.OnDirectionFlip();
            mount.ItemDirection = ItemDirection;
            // Facing West moves the pivot to the right end (+36). Any other direction puts it on
            // the left end (-36).
            pinJoint.LocalAnchorA = FarseerPhysics.ConvertUnits.ToSimUnits(((ItemDirection == ItemDirection.West) ? 1 : -1) * Vector2.UnitX*width/2);
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            // The mount copies the paddle's rotation before the joints are enabled, so the paddle
            // starts at the same angle as its mount.
            mount.Rotation = Rotation;
            aj.Enabled = true;
            pinJoint.Enabled = true;
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            aj.Enabled = false;
            pinJoint.Enabled = false;
        }

        public override void Update()
        {
            base.Update();
            // Places the mount on the pivot end: half the width, mirrored for West and rotated by
            // the paddle's rotation. For example, facing East with rotation 0, the mount sits at
            // Position plus (-36, 0).
            mount.Position = Position + Vector2.Transform((((ItemDirection == ItemDirection.West) ? 1 : -1) * Vector2.UnitX * width/2), Matrix.CreateRotationZ(Rotation));
        }
    }
    public class PinBall_FlipperMount : BaseGameSandboxItem
    {
        bool isHit;
        float nominalRotation;
        /// <summary>
        /// hitTimer counts updates since the swing started.
        /// </summary>
        int hitTimer;
        public PinBall_FlipperMount(vxGameplayScene2D level, Vector2 position) : base(level, ItemTypes.PinBall_Flippers, position, true)
        {
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateCircle(PhysicsSimulation, FarseerPhysics.ConvertUnits.ToSimUnits(2), 1f, FarseerPhysics.ConvertUnits.ToSimUnits(position));
            PhysicCollider.Restitution = 0.65f;
            PhysicCollider.OnCollision += OnEntityCollision;
            PhysicCollider.IgnoreGravity = true;
            // The mount is a sensor so balls pass through it. It does not fall because gravity is
            // ignored.
            IsSensor = true;
            PhysicCollider.IsStatic = false;
            HasLockTexture = false;
            ScoreValue = 15;
            ScoreColour = Color.Magenta;
        }

        public void OnContact()
        {
            // Extra contacts during a swing in progress do not restart it.
            if (isHit)
                return;
            isHit = true;
            hitTimer = 0;
        }

        public override void Update()
        {
            base.Update();
            if (isHit)
            {
                hitTimer++;
                // While hit, the rotation is offset by +2 for West and -2 otherwise.
                Rotation = nominalRotation +((ItemDirection == ItemDirection.West)? 1 : -1) * 2;
                // Starting from 0, the timer reaches 6 on the sixth update, which ends the swing.
                // The next update puts the mount back at nominalRotation.
                if(hitTimer > 5)
                {
                    isHit = false;
                    return;
                }  
            }
            else
            {
                Rotation = nominalRotation;
            }
        }
        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            // Records the resting angle that the swing offsets from.
            nominalRotation = Rotation;
            IsSensor = true;
            // The mount is static while running so the pivot stays put when the paddle is struck,
            // and it is made movable again on stop.
            PhysicCollider.IsStatic = true;
            PhysicCollider.IgnoreGravity = true;
        }
        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            IsSensor = true;
            PhysicCollider.IsStatic = false;
            PhysicCollider.IgnoreGravity = true;
        }

        /// <summary>
        /// Draws nothing, so the mount is never visible.
        /// </summary>
        public override void Draw(vxCamera camera, string renderpass)
        {
        }
    }
    [vxRegisterAsSandboxEntity("Tri-Bouncer", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 208, 656, 64, 96, EntityType.Generic)]
    public class PinBall_TriBouncer : BaseGameSandboxItem
    {
        public static Microsoft.Xna.Framework.Graphics.Texture2D PhysicsTexture;
        public static Microsoft.Xna.Framework.Graphics.Texture2D PhysicsTextureMirror;
        public PinBall_TriBouncer(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.PinBall_TriBouncer, position, false)
        {
            // Triangle corners in display units, converted to simulation units.
            Vertices Shape = new Vertices(3);
            Shape.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Vector2(-24, 32)));
            Shape.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Vector2(24, 14)));
            Shape.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Vector2(18, -38)));
            PhysicCollider = BodyFactory.CreatePolygon(PhysicsSimulation, Shape, 1);
            // CreatePolygon is not given a position here, so the position is set afterwards.
            PhysicCollider.Position = FarseerPhysics.ConvertUnits.ToSimUnits(position);
            PhysicCollider.Restitution = 0f;
            PhysicCollider.OnCollision += CharacterOnCollision;
            AdditionalTextureSource = new Rectangle(208, 848, 64, 96);
            ScoreValue = 5;
            ScoreColour = Color.DeepPink;
        }
        public override void OnDirectionFlip()
        {
            base.OnDirectionFlip();
            // The pose is saved before the old body is disposed, because the body is rebuilt with
            // mirrored vertices.
            Vector2 Position = PhysicCollider.Position;
            float Rotation = PhysicCollider.Rotation;
            PhysicCollider.Dispose();

            // For West, i is -1 and flips each x coordinate. For example, (-24, 32) becomes (24,
            // 32), while the y values stay the same.
            float i = 1;
            if (ItemDirection == ItemDirection.West)
            {
                i = -1;
            }
            Vertices Shape = new Vertices(3);
            Shape.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Vector2(i*-24, 32)));
            Shape.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Vector2(i * 24, 14)));
            Shape.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Vector2(i * 18, -38)));
            PhysicCollider = BodyFactory.CreatePolygon(PhysicsSimulation, Shape, 1);
            // The rebuilt body gets restitution 3 and fixed rotation, the handler is attached
            // again, and the saved position and rotation are restored.
            PhysicCollider.Restitution = 3; 
            PhysicCollider.FixedRotation = true;
            PhysicCollider.OnCollision += CharacterOnCollision;
            PhysicCollider.Position = Position;
            PhysicCollider.Rotation = Rotation;
        }

        /// <summary>
        /// Plays the bouncer sound on every contact. The glow and score particle only happen while
        /// running.
        /// </summary>
        bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            sndfxwait = 0;
            vxAudioManager.PlaySound(this, BaseGameSoundEffects.PinballBouncer);
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {
                AdditionalTextureAlpha = 1;
                CurrentLevel.ParticleSystem.SpawnParticle(ParticleTypes.Score, this);
            }
            return true;
        }

        protected override void OnSimulationStart()
        {
            // Restitution 3 while running, 0 while editing, the same as the round bouncer.
            PhysicCollider.Restitution = 3;
            base.OnSimulationStart();
        }
        protected override void OnSimulationStop()
        {
            PhysicCollider.Restitution = 0;
            base.OnSimulationStop();
        }

        public override void Update()
        {
            // The overlay fades to zero over 20 updates after each hit.
            AdditionalTextureAlpha -= 0.05f;
            AdditionalTextureAlpha = MathHelper.Max(AdditionalTextureAlpha, 0);
            base.Update();
        }
    }
}
