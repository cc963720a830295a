/*
 * Defines a mine cart vehicle whose main collider stays a sensor, while a separate static edge
 * body built from a vertex texture gives it solid walls. Update copies the main collider's
 * position and rotation onto the edge body each frame, and Dispose removes the edge body from the
 * world. A contact counter makes the cart half transparent while anything overlaps it. Drawing is
 * moved from Draw to PostDraw.
 */
using ChaoticWorkshop.SDK;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    [vxSandboxEntityMeta("", 0, 961, 96, 63)]
    [vxRegisterAsSandboxEntity("MineCart", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 738, 593, 128, 64)]
    public class Vehicle_Cart : VehicleBaseEntity
    {
        /// <summary>
        /// The constructor reads this texture, so it must be loaded before any cart is created.
        /// </summary>
        public static Texture2D Texture_Vechicle_Cart_verts;

        public override int Width => 128;

        public override int Height => 72;

        public override Vector2 WheelOffset => new Vector2(1.25f, 1f);

        Body EdgeBody;

        public Vehicle_Cart(ChaoticBaseLevelScene level, Vector2 position):base(level, position)
        {
            IsSensor = true;
            SetInitialSensorState(true);
            

            EdgeBody = GetBodyFromTexture(Texture_Vechicle_Cart_verts, PhysicsSimulation,BodyType.Static);
            // The edge body ignores both wheels and the main collider, so it does not collide with
            // the cart's own parts.
            EdgeBody.IgnoreCollisionWith(wheel1.PhysicCollider);
            EdgeBody.IgnoreCollisionWith(wheel2.PhysicCollider);
            EdgeBody.IgnoreCollisionWith(PhysicCollider);
            physicCollider.OnCollision += OnEntityCollision;
            physicCollider.OnSeparation += OnEntitySeparation;
        }

        public override void Update()
        {
            base.Update();
            // A static body is moved by hand here; without this it would stay where the cart was
            // built.
            EdgeBody.Position = PhysicCollider.Position;
            EdgeBody.Rotation = PhysicCollider.Rotation;
        }

        public override void Dispose()
        {
            PhysicsSimulation.RemoveBody(EdgeBody);
            base.Dispose();
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            physicCollider.IsSensor = true;
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            physicCollider.IsSensor = true;
        }
       
        int i;

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            i++;
            return base.OnEntityCollision(fixtureA, fixtureB, contact);
        }

        public override void OnEntitySeparation(Fixture fixtureA, Fixture fixtureB)
        {
            i--;
            base.OnEntitySeparation(fixtureA, fixtureB);
        }

        /// <summary>
        /// Left empty so the cart is drawn only in PostDraw, body first and then wheels.
        /// </summary>
        public override void Draw(vxCamera camera, string renderpass)
        {
        }

        public override void PostDraw(string renderpass)
        {
            base.Draw(CurrentLevel.ActiveCamera, renderpass);
            // i counts open contacts. Two overlapping items give i = 2 and alpha 0.5; after both
            // separate, i is 0 and alpha is 1. Alpha is set after base.Draw, so the change shows
            // on the next frame.
            Alpha = i > 0 ? 0.5f : 1;
            wheel1.Draw(CurrentLevel.ActiveCamera, renderpass);
            wheel2.Draw(CurrentLevel.ActiveCamera, renderpass);

        }
    }
}
