/*
 * Small invisible probe used by Prjtl_Cola: a gravity-free circle of radius 0.25 whose collision
 * handler sets IsTriggered to true. It fires on any sandbox entity that is not a cola and not
 * broken, or on a static body that has no entity. It never clears the flag itself; the owning cola
 * resets it at simulation start. All three draw overrides are empty, so nothing renders.
 */
using VerticesEngine;
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using FarseerPhysics;
using FarseerPhysics.Factories;
using VerticesEngine.Graphics;
using FarseerPhysics.Dynamics.Contacts;

namespace ChaoticWorkshop.BaseGame
{
    public class Prjtl_Cola_Trigger : BaseGameSandboxItem
    {
        /// <summary>
        /// Set by the collision handler, then read and reset by the owning cola.
        /// </summary>
        public bool IsTriggered = false;
        public Prjtl_Cola_Trigger(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Prjtl_FireExtngshr_Trigger, position, true)
        {
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, 0.25f , 1f, ConvertUnits.ToSimUnits(Position));
            SetInitialSensorState(true);
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.OnCollision += PhysicsBody_OnCollision;
            PhysicCollider.IgnoreGravity = true;

            Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Dots, Color.Gray);
            // DoDraw false, together with the empty draw overrides, keeps the probe invisible.
            DoDraw = false;
            HasLockTexture = false;
        }

        bool PhysicsBody_OnCollision(FarseerPhysics.Dynamics.Fixture fixtureA, FarseerPhysics.Dynamics.Fixture fixtureB, Contact contact)
        {
            var entity = ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);

            if (entity != null)
            {
                // Cola items and broken entities do not trigger the spray.
                if (entity.ItemType != ItemTypes.Prjtl_Cola.ToString() && entity.ItemPhysicalState != ChaoticWorkshop.SDK.Entities.ItemPhysicalState.Broken)
                {
                    IsTriggered = true;
                }
            }
            else if (fixtureB.Body.IsStatic == true)
            {
                // A body with no sandbox entity triggers only when it is static.
                IsTriggered = true;
            }
            // Returning true keeps the contact.
            return true;
        }

        public override void PreDraw(string renderpass)
        {
        }

        public override void Draw(vxCamera camera, string renderpass)
        {
        }

        public override void PostDraw(string renderpass)
        {
        }
    }
}
