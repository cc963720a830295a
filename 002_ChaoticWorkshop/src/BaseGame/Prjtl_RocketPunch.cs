/*
 * Implements a self-propelled fist. While the simulation runs and EnginesOn is true, Update pushes
 * the 72 by 60 pixel body along its rotation on every call, and directionValue reverses the thrust
 * when the item is flipped. Starting the simulation plays a sprite animation anchored at the
 * item's origin, and stopping it halts the animation. Contacts during a run attach
 * CharacterAfterCollision to fixtureA's AfterCollision event.
 */
using System;
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine.Graphics.Animation;
using FarseerPhysics.Factories;
using VerticesEngine;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Audio;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Rocket Punch", 
        ContentPackType.BaseGame, ItemTypeGroup.Projectile, 96, 704, 96, 60)]
    public class Prjtl_RocketPunch : BaseGameSandboxItem
    {
        private int directionValue = 1;
        private vxAnimationSprite2D spriteAnimation;
        public Prjtl_RocketPunch(ChaoticBaseLevelScene level, Vector2 position) :
            base(level,  ItemTypes.Prjtl_RocketPunch, position, true)
        {
            // Set the size of the block
            Width = 72;
            Height = 60;

            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
                FarseerPhysics.ConvertUnits.ToSimUnits(Width),
                FarseerPhysics.ConvertUnits.ToSimUnits(Height),
                2f, FarseerPhysics.ConvertUnits.ToSimUnits(Position));

            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.OnCollision += CharacterOnCollision;

            // The animation frames are read from the sprite-sheet region starting at (768, 1156),
            // 96 wide and 300 tall.
            spriteAnimation = new vxAnimationSprite2D(new Rectangle(768, 1156, 96, 300),
                5, 5, 1, Vector2.Zero, 0.05f);
        }
         
        /// <summary>
        /// Defaults to true, so a new fist thrusts as soon as the simulation starts unless
        /// EnginesOn is cleared.
        /// </summary>
        private bool _enginesOn = true;

        public bool EnginesOn
        {
            get
            {
                return _enginesOn;
            }
            set
            {
                _enginesOn = value;
            }
        }

        public override void OnDirectionFlip()
        {
            base.OnDirectionFlip();

            // Holds 1 or -1 and multiplies the thrust in Update.
            directionValue *= -1;
        }

        // This method is called when the character collides with another object
        bool CharacterOnCollision(FarseerPhysics.Dynamics.Fixture fixtureA,
            FarseerPhysics.Dynamics.Fixture fixtureB,
            FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            // Contacts while editing are ignored, so the after-collision handler is attached only
            // during a run.
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {
                // Subscribe to the AfterCollision event
                fixtureA.AfterCollision += CharacterAfterCollision;
            }

            return true;
        }
        void CharacterAfterCollision(FarseerPhysics.Dynamics.Fixture fixtureA,
            FarseerPhysics.Dynamics.Fixture fixtureB,
            FarseerPhysics.Dynamics.Contacts.Contact contact,
            FarseerPhysics.Dynamics.Contacts.ContactVelocityConstraint impulse)
        {

        }

        public override void Update()
        {
            if(CurrentLevel.SimulationStatus == SimulationStatus.Running && EnginesOn)
            {
                // At rotation 0 the vector is (-1, 0). Multiplied by -3500 it gives (3500, 0), a
                // push to the right. With directionValue -1 it pushes left with the same strength.
                PhysicCollider.ApplyForce(new Vector2(
                    (float)-Math.Cos(PhysicCollider.Rotation),
                    (float)-Math.Sin(PhysicCollider.Rotation)) * -3500 * (float)directionValue);
            }
            base.Update();
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();

            PlayAnimation(spriteAnimation);
            // The animation origin is copied after the animation starts so the frames line up with
            // the item's own origin.
            AnimationOrigin = Origin;
        }
        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();

            StopAnimation();
        }
    }
}
