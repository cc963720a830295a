/*
 * Makes a 32 by 32 pixel spring that pushes every non-static body touching it for as long as
 * contact lasts, and plays a boing on each new collision. During a running simulation a body is
 * added to a list when contact starts and removed on separation. Each Update applies a fixed force
 * of (0, -10000) to every entity still in the list.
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

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntityAttribute("Spring", ContentPackType.BaseGame, ItemTypeGroup.Mechanisms, 418, 387, 64, 64)]
    public class Env_Sprng : BaseGameSandboxItem
    {
        /// <summary>
        /// Entities currently against the spring. Update does not clear this list, so an entry
        /// stays from first contact until separation or simulation stop.
        /// </summary>
        List<vxEntity2D> entities;

        public Env_Sprng(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Env_Sprng, position, false)
        {
            entities = new List<vxEntity2D>();

            PhysicCollider = BodyFactory.CreateRectangle(
                        PhysicsSimulation,
                        ConvertUnits.ToSimUnits(32),
                        ConvertUnits.ToSimUnits(32),
                        1f,
                        ConvertUnits.ToSimUnits(Position),
                        null);
            PhysicCollider.Restitution = 0f;
            PhysicCollider.OnCollision += OnEntityCollision;


            // Runs after OnEntityCollision for each new contact; both return true, so the contact
            // is kept.
            PhysicCollider.OnCollision += CharacterOnCollision;
            PhysicCollider.OnSeparation += HandleOnSeparation;

        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            BounceCount++;
            PlaySound(false);
            return true;
        }

        public override void PlaySound(bool PlayStartSound)
        {
            base.PlaySound(PlayStartSound);
            // Counts of 1 and 2 modulo 3 play the first and second boing, and a remainder of 0
            // falls to the default and plays the fourth, so successive boings go 1, 2, 4.
            switch (BounceCount % 3)
            {
                case 1:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing1);
                    break;
                case 2:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing2);
                    break;
                case 3:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing3);
                    break;
                default:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing4);
                    break;
            }
        }

        bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (IsFixtureValid(fixtureB))
            {
                if (CurrentLevel.SimulationStatus == SimulationStatus.Running & fixtureB.Body.BodyType != BodyType.Static) entities.Add(fixtureB.Body.UserData as vxEntity2D);
            }
            return true;
        }

        void HandleOnSeparation(Fixture fixtureA, Fixture fixtureB)
        {
            // List.Remove drops only the first matching entry. Nothing is removed for a static
            // body or outside a running simulation.
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running & fixtureB.Body.BodyType != BodyType.Static) entities.Remove(fixtureB.Body.UserData as vxEntity2D);
        }

        public override void Update()
        {
            base.Update();

            for (int i = 0; i < entities.Count; i++)
            {
                if (entities[i] != null)
                {
                    // The same world-space force is applied on every Update whatever the spring's
                    // rotation, so a body resting on the spring keeps being pushed.
                    entities[i].PhysicCollider.ApplyForce(new Vector2(0f, -10000));
                }
            }
        }

        protected override void OnSimulationStop()
        {
            // Emptying the list on stop means bodies touching the spring at stop time are not
            // pushed when the next run starts.
            entities.Clear();
            base.OnSimulationStop();
        }
    }
}
