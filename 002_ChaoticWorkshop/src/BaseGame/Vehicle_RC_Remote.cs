/*
 * Builds a remote next to an RC car and uses it to switch the car on and off. A separate button
 * entity sits on the remote, and the remote listens to the button's collision and separation
 * events to count the solid fixtures touching it. Each Update moves the button to the remote and
 * swaps the texture that is shown. Disposing the remote also disposes the button and the car.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    public class Vehicle_RC_Remote : BaseGameSandboxItem
    {
        Vehicle_RC_Remote_Button button;
        Vehicle_RC rccar;
        int contactCount;

        /// <summary>
        /// The remote starts offset by (-72, 16) pixels from the car's position.
        /// </summary>
        public Vehicle_RC_Remote(ChaoticBaseLevelScene level, Vehicle_RC rccar) :
            base(level, ItemTypes.Vehicle_RC_Remote, rccar.Position - Vector2.UnitX * 72 + Vector2.UnitY * 16, false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(
                PhysicsSimulation,
                ConvertUnits.ToSimUnits(64),
                ConvertUnits.ToSimUnits(16),
                10f,
                ConvertUnits.ToSimUnits(Position),
                null);
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.UserData = this;

            IsSaveable = false;
            AdditionalTextureSource = new Rectangle(1373, 888, 52, 35);

            button = new Vehicle_RC_Remote_Button(level, Position);
            // The button overlaps the remote, so the two bodies must not collide with each other.
            PhysicCollider.IgnoreCollisionWith(button.PhysicCollider);
            button.PhysicCollider.OnCollision += OnEntityCollision;
            button.PhysicCollider.OnSeparation += OnEntitySeparation;

            this.rccar = rccar;
        }

        public override void Dispose()
        {
            base.Dispose();
            button.Dispose();
            if (!rccar.IsDisposing)
                rccar.Dispose();
        }

        public override void Update()
        {
            base.Update();
            if (button != null)
            {
                button.Position = Position - Vector2.UnitY * 12f;
                // While the car is on, the base texture is hidden (alpha 0) and the additional
                // texture region is shown (alpha 1); while it is off, the reverse.
                Alpha = rccar.IsOn ? 0 : 1;
                Alpha_Req = Alpha;
                AdditionalTextureAlpha = 1 - Alpha;

            }
        }

        public override void Draw(vxCamera camera, string renderpass)
        {
        }

        public override void PostDraw(string renderpass)
        {
            // Draw is left empty, so the remote is drawn only in the post-draw pass, using the
            // level's active camera.
            base.Draw(CurrentLevel.ActiveCamera, renderpass);
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // Sensor fixtures are ignored, so only solid items count as pressing the button.
            if (!fixtureB.IsSensor)
            {
                contactCount++;
                if (!rccar.IsOn)
                    rccar.TurnOn();
            }
            return base.OnEntityCollision(fixtureA, fixtureB, contact);
        }

        public override void OnEntitySeparation(Fixture fixtureA, Fixture fixtureB)
        {
            if (!fixtureB.IsSensor)
            {
                // Several items can rest on the button at once, and the car stops only when the
                // count drops below 1. For example, if two items land and one leaves, the count is
                // 1 and the car keeps running.
                contactCount--;
                if(contactCount < 1 && rccar.IsOn)
                    rccar.TurnOff();
            }
            base.OnEntitySeparation(fixtureA, fixtureB);
        }
    }
}
