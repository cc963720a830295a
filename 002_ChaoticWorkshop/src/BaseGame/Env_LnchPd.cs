/*
 * Makes a launch pad that gives a push to bodies that start touching it and plays bounce sounds. A
 * new contact with a non-static body during a running simulation queues that body's entity and
 * starts the pad animation. The next Update applies a force of magnitude 20000 to each queued
 * entity, along a direction taken from the pad's rotation plus a quarter turn, then empties the
 * queue, so each new contact gives a single push. Sound choice follows a shared bounce counter
 * that both PlaySound and OnEntityCollision advance.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics.Animation;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntityAttribute("Launch Pad", ContentPackType.BaseGame, ItemTypeGroup.Mechanisms, 678, 144, 64, 36)]
    public class Env_LnchPd : BaseGameSandboxItem
    {
        /// <summary>
        /// Entities touched since the last Update. CharacterOnCollision fills the list, and Update
        /// and OnSimulationStop clear it.
        /// </summary>
        List<vxEntity2D> entities;

        vxAnimationSprite2D mainAnimation;

        public Env_LnchPd(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Env_LnchPd, position, false)
        {
            entities = new List<vxEntity2D>();

            PhysicCollider = BodyFactory.CreateRectangle(
                        PhysicsSimulation,
                        ConvertUnits.ToSimUnits(64),
                        ConvertUnits.ToSimUnits(32),
                        1f,
                        ConvertUnits.ToSimUnits(Position),
                        null);
            PhysicCollider.Restitution = 0f;
            PhysicCollider.OnCollision += OnEntityCollision;

            mainAnimation = new vxAnimationSprite2D(new Rectangle(365, 1060, 320, 96), 5, 1, 5, new Vector2(0, 0), 0.051f, false, true);
            


            // The body now has two collision handlers: OnEntityCollision for sound and this one
            // for launching. Both return true, so the contact is kept.
            PhysicCollider.OnCollision += CharacterOnCollision;
            PhysicCollider.OnSeparation += HandleOnSeparation;

        }

        public override void PlaySound(bool PlayStartSound)
        {
            if (PlayStartSound) base.PlaySound(PlayStartSound);
            BounceCount++;
            // The start sound uses strength 1. Otherwise strength is acceleration length over 20,
            // capped at 1, then multiplied by TransitionAlpha and divided by 5. An acceleration of
            // 10 with TransitionAlpha 1 gives 0.5 / 5 = 0.1.
            var x = (PlayStartSound ? 1f : MathHelper.Min(Acceleration.Length() / 20, 1)) * CurrentLevel.TransitionAlpha / 5.0f;


            // Only counts of 1 and 2 modulo 4 play anything: a pad sound at volume x plus the
            // third spring boing at full volume. Counts of 3 and 0 stay silent.
            switch (BounceCount %4)
            {
                case 1:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad1, x, 0);
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing3, 1f, 0);
                    break;
                case 2:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad2, x, 0);
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing3, 1f, 0);
                    break;
            }
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            BounceCount++;

            // Logs the other body's UserData on each collision.
            vxConsole.WriteLine(string.Format("{0}", fixtureB.Body.UserData));
            // Counts of 1, 2 and 0 modulo 3 pick the first, second and third pad-and-spring pair
            // in turn.
            switch (BounceCount % 3)
            {
                case 1:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad1);
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing1);
                    break;
                case 2:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad2);
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing2);
                    break;
                default:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad3);
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing3);
                    break;
            }
            return true;
        }

        bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {

            if (IsFixtureValid(fixtureB))
            {
                // Static bodies, and collisions outside a running simulation, are not queued.
                if (CurrentLevel.SimulationStatus == SimulationStatus.Running & fixtureB.Body.BodyType != BodyType.Static)
                {
                    // UserData that is not a vxEntity2D adds a null entry, which Update skips.
                    entities.Add(fixtureB.Body.UserData as vxEntity2D);
                    PlayAnimation(mainAnimation);
                }
            }
            return true;
        }

        void HandleOnSeparation(Fixture fixtureA, Fixture fixtureB)
        {
        }

        public override void Update()
        {
            base.Update();

            for (int i = 0; i < entities.Count; i++)
            {
                if (entities[i] != null)
                {
                    // The direction is recomputed from the pad's current Rotation plus a quarter
                    // turn, then scaled by -20000.
                    entities[i].PhysicCollider.ApplyForce(this.GetRotatedVector(this.Rotation + MathHelper.PiOver2) * -20000);
                }
            }

            // Clearing after the loop means a body is pushed once for each collision start, not
            // for as long as it stays on the pad.
            if (entities.Count > 0) entities.Clear();
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            // Drops queued entities so no push is left pending for the next run; the animation is
            // then stopped.
            entities.Clear();
            base.OnSimulationStop();
            StopAnimation();
        }
    }
}
