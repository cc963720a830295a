/*
 * Makes a powered conveyor belt whose surface carries touching bodies through the contact tangent
 * speed. A pulley wheel is joined to the belt by a revolute joint. The joint is anchored off
 * screen while editing and moved to WheelPosition when the simulation starts. Each Update reads
 * the wheel's spin, turns it into TangentSpeed, and starts or stops the belt when the whole-number
 * spin changes to 5 or 0. Contacts recorded during a run get the current TangentSpeed when they
 * begin and again at each simulation start.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Graphics.Animation;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntityAttribute("Conveyor Belt", ContentPackType.BaseGame, ItemTypeGroup.Mechanisms, 0, 612, 132, 38)]
    public class Misc_ConveyorBelt : BaseGameSandboxItem
    {
        /// <summary>
        /// Surface speed handed to contacts. It starts at -150 and Update recomputes it from the
        /// wheel.
        /// </summary>
        public float TangentSpeed { get; set; }
        private RevoluteJoint _joint;
        float previousAngularVelocity;
        /// <summary>
        /// Either 1 or -1; each direction flip negates it, which reverses the surface speed.
        /// </summary>
        private int DirectionFactor = 1;
        /// <summary>
        /// Every contact that began during a run. Entries are only added, and all of them get
        /// TangentSpeed again on simulation start.
        /// </summary>
        List<FarseerPhysics.Dynamics.Contacts.Contact> contacts = new List<FarseerPhysics.Dynamics.Contacts.Contact>();
        vxAnimationSprite2D BeltAnimation;

        public Misc_ConveyorBelt(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Misc_ConveyorBelt, position, false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(
                        PhysicsSimulation,
                        ConvertUnits.ToSimUnits(128),
                        ConvertUnits.ToSimUnits(32),
                        1f,
                        ConvertUnits.ToSimUnits(Position),
                        null);

            PhysicCollider.Position = ConvertUnits.ToSimUnits(Position);
            PhysicCollider.Restitution = 0.0f;
            // High friction lets the tangent speed drag bodies along rather than letting them
            // slide.
            PhysicCollider.Friction = 1.5f;

            HasOnTexture = true;
            TangentSpeed = -150f;
            PhysicCollider.OnCollision += CharacterOnCollision;
            PhysicCollider.OnSeparation += PhysicsBody_OnSeparation;

            BeltAnimation = new vxAnimationSprite2D(new Rectangle(1368, 452, 132, 144), 4, 4, 1, new Vector2(0, 0), 0.15f, true, true);

            Wheel = new EntityPulleyWheel(CurrentLevel, position, 0.5f);
            // axle
            _joint = new RevoluteJoint(PhysicCollider, Wheel.PhysicCollider, OffScreenPosition, Vector2.Zero);
            this.PhysicsSimulation.AddJoint(_joint);

            this.WheelPosition = Vector2.UnitX;

            this.IsElectricItem = true;
        }

        public void StartWheel()
        {
            PlayAnimation(BeltAnimation);
            Wheel.PhysicCollider.FixedRotation = false;
            IsOn = true;
        }

        public void StopWheel()
        {
            StopAnimation();
            IsOn = false;
        }

        public override void Update()
        {
            base.Update();

            // Spin is compared as truncated integers, so only a change in the whole-number part
            // counts. Going from 4.8 to 5.2 reads as 4 to 5 and starts the belt, while going from
            // 5.2 to 5.9 does nothing.
            if ((int)Wheel.PhysicCollider.AngularVelocity != (int)previousAngularVelocity)
            {
                if ((int)Wheel.PhysicCollider.AngularVelocity == 0)
                {
                    StopWheel();
                }
                else if((int)Wheel.PhysicCollider.AngularVelocity == 5)
                {
                    StartWheel();
                }
            }
            // A spin of 5 gives 5 * -30 * 1 = -150, the starting speed, and a flipped belt gives
            // 150. This updates only the field; stored contacts keep the speed set when they began
            // or at the last simulation start.
            TangentSpeed = Wheel.PhysicCollider.AngularVelocity * -30 * DirectionFactor;
            previousAngularVelocity = Wheel.PhysicCollider.AngularVelocity;
        }

        public override void OnDirectionFlip()
        {
            DirectionFactor *= -1;
            base.OnDirectionFlip();
        }

        bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {
                // Only contacts that begin during a running simulation get the speed and are
                // stored.
                contact.TangentSpeed = TangentSpeed;
                contacts.Add(contact);
            }
            return true;
        }

        void PhysicsBody_OnSeparation(Fixture fixtureA, Fixture fixtureB)
        {
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();

            // Moves the anchor onto the belt at WheelPosition, one unit along x, and frees the
            // wheel to turn, then pushes the current TangentSpeed into all stored contacts.
            _joint.LocalAnchorA = WheelPosition;
            Wheel.PhysicCollider.FixedRotation = false;
            foreach (var contact in contacts)
            {
                contact.TangentSpeed = TangentSpeed;
            }
        }

        protected override void OnSimulationStop()
        {
            // The anchor goes back off screen before the base stop logic runs; after that the belt
            // animation stops and IsOn is cleared.
            _joint.LocalAnchorA = OffScreenPosition;
            base.OnSimulationStop();
            StopWheel();
        }
    }
}
