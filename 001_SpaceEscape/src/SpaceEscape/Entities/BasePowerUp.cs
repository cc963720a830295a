/*
 * Pickup base class: each subclass gets a dynamic, non-rotating circular sensor body that carries
 * the entity in its UserData. Any contact marks the pickup for disposal. When the pickup is off
 * screen, its own sprite is drawn at the engine's off-screen icon position. Disposal removes the
 * body from the physics simulation.
 */
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using System;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace SpaceEscape.Entities
{
    public abstract class BasePowerUp : BaseEntity
    {
        /// <summary>
        /// C# field initializers run before the base constructor, so the collider built in the
        /// constructor below uses this value of 3.
        /// </summary>
        public float Radius = 3;
     
        public BasePowerUp(EntitiesKeys powerUpKey, Vector2 Position) : base(powerUpKey, Position)
        {
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, Radius, 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.Restitution = 0.65f;
            // A sensor reports overlaps without any physical response, so ships fly through the
            // pickup and it still detects the touch.
            PhysicCollider.IsSensor = true;
            PhysicCollider.UserData = this;
            PhysicCollider.OnCollision += PhysicCollider_OnCollision;
            Scale = 2;
        }

        public override void DrawOffScreen(vxCamera2D camera)
        {
            Vector2 diff = Position - LocalPlayerShip.Position;
            // The distance d is never negative, so 1 - d/5000 is at most 1, and the clamp gives
            // its lower bound: the icon is drawn at scale 1.25.
            float scale = MathHelper.Clamp(1 - (diff.Length() / 5000), 1.25f, 2);
            diff.Normalize();
            Vector2 position = LocalPlayerShip.Position + diff * 350;

            position = GetOffScreenIconPosition(camera);

            vxGraphics.SpriteBatch.Draw(SpriteSheets.EntitiesSpriteSheet, position, SpriteSourceRectangle, DisplayColor * Alpha, Rotation, Origin, scale, SpriteEffect, LayerDepth);
            
        }

        protected override void OnDisposed()
        {
            base.OnDisposed();
            PhysicsSimulation.RemoveBody(PhysicCollider);
        }

        /// <summary>
        /// The handler does not check what it touched. Returning true keeps the contact.
        /// </summary>
        private bool PhysicCollider_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {

            MarkForDisposal();

            return true;
        }
    }
}
