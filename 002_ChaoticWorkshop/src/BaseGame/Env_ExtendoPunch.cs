/*
 * Sandbox pad that, while the simulation runs, punches any non-static body touching it and plays
 * spring sounds. Two handlers share the collision event: one rotates through pairs of sounds, the
 * other queues the touching entity and starts the punch animation. Update then applies a one-off
 * force to every queued entity along the pad's rotated axis and empties the queue, so each
 * reported contact gives one push. BounceCount is shared by the collision sounds and PlaySound, so
 * both advance the same counter.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Graphics.Animation;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Extendo Punch", ContentPackType.BaseGame, SDK.ItemTypeGroup.Mechanisms, 1050, 1156,
                     76, 66, EntityType.Obstacle)]
    public class Env_ExtendoPunch : BaseGameSandboxItem
    {
        vxAnimationSprite2D mainAnimation;
        public Env_ExtendoPunch(ChaoticWorkshop.SDK.ChaoticBaseLevelScene level, Vector2 position)
            : base(level, ItemTypes.Env_LnchPd, position, false)
        {
            // Collision callbacks only enqueue entities; forces are applied later, in Update.
            entities = new List<vxEntity2D>();
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
                ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(32), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0;
            // OnEntityCollision and CharacterOnCollision both listen to this event, so each
            // contact both plays sounds and may queue a punch.
            PhysicCollider.OnCollision += OnEntityCollision;

            mainAnimation = new vxAnimationSprite2D(new Rectangle(913, 1156, 135, 320), 5, 5, 1,
                new Vector2(0, 0), 1 / 20f / 3.125f, false);

            PhysicCollider.OnCollision += CharacterOnCollision;
            PhysicCollider.OnSeparation += HandleOnSeparation;

            IsElectricItem = true;
        }

        List<vxEntity2D> entities;

        public override void PlaySound(bool PlayStartSound)
        {
            if (PlayStartSound)
                base.PlaySound(PlayStartSound);

            BounceCount++;
            // Start sounds play at full strength; otherwise loudness scales with acceleration,
            // capped at 1, then with the scene fade, and is divided by 5. For example,
            // acceleration 10 with TransitionAlpha 1 gives 0.5 / 5 = 0.1.
            float volume = (PlayStartSound ? 1 : MathHelper.Min(Acceleration.Length() / 20f, 1))*
                CurrentLevel.TransitionAlpha / 5.0f;
            // Adding the entity count varies which case is hit, and remainders 0 and 3 add no
            // sound; for example, BounceCount 5 with 10 entities gives 15 % 4 = 3.
            switch ((BounceCount + CurrentLevel.Entities.Count) % 4)
            {
                case 1:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad1, volume, allowMonoSounds: true);
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing3, 1, allowMonoSounds: true);
                    break;
                case 2:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad2, volume, allowMonoSounds: true);
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing3, 1, allowMonoSounds: true);

                    break;
            }
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {

            BounceCount++;
            // Remainders 1, 2 and 0 rotate through three launch-pad and spring pairs, one pair per
            // contact.
            switch (BounceCount % 3)
            {
                case 1:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad1, 1, allowMonoSounds: true);
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing1, 1, allowMonoSounds: true);
                    break;
                case 2:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad2, 1, allowMonoSounds: true);
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing2, 1, allowMonoSounds: true);
                    break;
                default:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad3, 1, allowMonoSounds: true);
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing3, 1, allowMonoSounds: true);
                    break;
            }
            // Returning true keeps the contact enabled, so the pad still blocks the body.
            return true;
        }

        bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // Only moving bodies count, and only during a running simulation; the body's UserData
            // is cast to a sandbox entity.
            if (IsFixtureValid(fixtureB) && CurrentLevel.SimulationStatus == SimulationStatus.Running && fixtureB.Body.BodyType != BodyType.Static)
            {
                entities.Add((ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity)fixtureB.Body.UserData);
                PlayAnimation(mainAnimation);
            }
            return true;
        }

        void HandleOnSeparation(Fixture fixtureA, Fixture fixtureB)
        {
        }

        public override void Update()
        {
            base.Update();

            // An entity reported by several contacts before one update appears more than once and
            // is pushed once per entry.
            for (int i = 0; i < entities.Count; i++)
            {
                var entity = entities[i];
                if (entity != null)
                    entity.PhysicCollider.ApplyForce(GetRotatedVector(Rotation + MathHelper.PiOver2) * -20000);
            }
            // Clearing after the loop limits each queued contact to a single update of force.
            if (entities.Count > 0)
                entities.Clear();
        }
        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            // Drops queued entities so that no force carries over into the next run.
            entities.Clear();
            base.OnSimulationStop();

            StopAnimation();
        }
    }
}
