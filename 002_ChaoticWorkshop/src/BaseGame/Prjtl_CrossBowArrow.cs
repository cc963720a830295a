/*
 * Arrow fired by Prjtl_CrossBow: a 48 by 4 pixel dynamic body of density 5 that ignores gravity.
 * It starts as a sensor with rotation locked and is pushed forward during its first three Updates.
 * Its first qualifying contact makes it stick. It is welded to a solid player-placed item, or
 * frozen in place when the body it hit belongs to no sandbox entity. Dispose removes the weld so
 * the joined body is freed.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Particles;

namespace ChaoticWorkshop.BaseGame
{
    public class Prjtl_CrossBowArrow : ChaoticParticleBaseClass
    {
        /// <summary>
        /// Owning launcher. It supplies the physics world for the body and the FlipFactor used for
        /// the push direction.
        /// </summary>
        Prjtl_CrossBow crowwBow;

        public Prjtl_CrossBowArrow(ChaoticBaseLevelScene level, Prjtl_CrossBow crowwBow, Vector2 position) : base(level, new Rectangle(1285, 767, 34, 12), 0, true)
        {
            this.crowwBow = crowwBow;

            PhysicCollider = BodyFactory.CreateRectangle(crowwBow.PhysicsSimulation, ConvertUnits.ToSimUnits(48), ConvertUnits.ToSimUnits(4), 5, ConvertUnits.ToSimUnits(position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Restitution = 0;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.OnCollision += PhysicsBody_OnCollision;
            PhysicCollider.UserData = this;
            PhysicCollider.IgnoreGravity = true;
            // Starts as a sensor; IsSensor is cleared only when the arrow welds to an item.
            IsSensor = true;
            ParticleLayer = vxEnumParticleLayer.BackgroundEntities;
        }
        bool PhysicsBody_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // Only the first qualifying contact matters; once IsStuck is set, later contacts
            // change nothing here.
            if (!IsStuck)
            {
                var Item = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);
                if (Item != null)
                {
                    // Sticks only to player-game items that are not sensors and whose ItemType
                    // differs from the Prjtl_PlungerCannon type name. Any other item is passed
                    // without sticking, and a later contact can still count.
                    if (Item.EntityType == EntityType.PlayerGame
                        && !Item.IsSensor
                        && Item.ItemType != typeof(Prjtl_PlungerCannon).Name)
                    {
                        IsStuck = true;
                        // Welds the hit body (body A, anchor at zero) to the arrow. The arrow-side
                        // anchor is the current position difference between the two bodies.
                        WeldJoint = JointFactory.CreateWeldJoint(PhysicsSimulation, fixtureB.Body, fixtureA.Body, Vector2.Zero, fixtureB.Body.Position - fixtureA.Body.Position, false);
                        IsSensor = false;
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad3);
                    }
                }
                else
                {
                    // No sandbox entity behind the body, so the arrow becomes static where it is.
                    IsStuck = true;
                    PhysicCollider.IsStatic = true;
                }
            }

            // Always returns true, so every contact is kept.
            return true;
        }

        bool IsStuck;
        WeldJoint WeldJoint;
        /// <summary>
        /// Number of Updates that have applied thrust; it stops growing at limit.
        /// </summary>
        int applyforce;
        int limit = 3;
        public override void Update()
        {
            base.Update();
            // Each of the first three Updates applies a force of 750 along the rotation direction,
            // times the launcher's FlipFactor.
            if (applyforce < limit)
            {
                applyforce++;
                PhysicCollider.ApplyForce(GetRotatedVector(Rotation) * 250 * 3 * crowwBow.FlipFactor);
            }
            else if (applyforce == limit)
            {
                PhysicCollider.FixedRotation = false;
            }
        }

        #region Sandbox Methods

        public override void Dispose()
        {
            IsAlive = false;
            base.Dispose();
            // Runs after base.Dispose and only when the arrow welded to an item.
            if (WeldJoint != null)
                PhysicsSimulation.RemoveJoint(WeldJoint);
        }

        #endregion
    }
}
