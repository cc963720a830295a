/*
 * Paper airplane fired by Prjtl_PaperAirplaneLauncher. It is built like Prjtl_CrossBowArrow but
 * has gravity on, its own sprite region and the background-scenery particle layer. It is a 48 by 4
 * pixel dynamic sensor body of density 5 with locked rotation, is pushed for three Updates and is
 * then free to rotate. Its first qualifying contact welds it to a solid player item, or makes it
 * static when the body belongs to no sandbox entity.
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
    public class Prjtl_PaperAirplane : ChaoticParticleBaseClass
    {
        /// <summary>
        /// Launcher that owns this plane; gives the physics world and the FlipFactor for the push.
        /// </summary>
        Prjtl_PaperAirplaneLauncher launcher;

        public Prjtl_PaperAirplane(ChaoticBaseLevelScene level, Prjtl_PaperAirplaneLauncher launcher, Vector2 position) : base(level, new Rectangle(1406, 765, 61, 19), 0, true)
        {
            this.launcher = launcher;

            PhysicCollider = BodyFactory.CreateRectangle(launcher.PhysicsSimulation, ConvertUnits.ToSimUnits(48), ConvertUnits.ToSimUnits(4), 5, ConvertUnits.ToSimUnits(position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Restitution = 0;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.OnCollision += PhysicsBody_OnCollision;
            PhysicCollider.UserData = this;
            // Gravity stays on, unlike the cross bow arrow, so the plane falls once the push ends.
            PhysicCollider.IgnoreGravity = false;
            // Starts as a sensor; IsSensor is cleared only when it welds to an item.
            IsSensor = true;
            ParticleLayer = vxEnumParticleLayer.BackgroundScenary;
        }
        bool PhysicsBody_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // After IsStuck is set, further contacts are ignored.
            if (!IsStuck)
            {
                var Item = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);
                if (Item != null)
                {
                    // Welds only to player-game items that are not sensors and whose ItemType is
                    // not the Prjtl_PlungerCannon type name. Other items are passed by, and a
                    // later contact can still count.
                    if (Item.EntityType == EntityType.PlayerGame
                        && !Item.IsSensor
                        && Item.ItemType != typeof(Prjtl_PlungerCannon).Name)
                    {
                        IsStuck = true;
                        // Hit body is body A with its anchor at zero. The plane's anchor is the
                        // current offset between the two body positions.
                        WeldJoint = JointFactory.CreateWeldJoint(PhysicsSimulation, fixtureB.Body, fixtureA.Body, Vector2.Zero, fixtureB.Body.Position - fixtureA.Body.Position, false);
                        IsSensor = false;
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad3);
                    }
                }
                else
                {
                    // A body with no sandbox entity freezes the plane as a static body.
                    IsStuck = true;
                    PhysicCollider.IsStatic = true;
                }
            }

            // Always true, so the contact is kept.
            return true;
        }
        bool IsStuck;
        WeldJoint WeldJoint;
        /// <summary>
        /// Counts thrust Updates, up to limit.
        /// </summary>
        int applyforce;
        int limit = 3;
        public override void Update()
        {
            base.Update();
            // Updates 1 to 3 each push with force 750 along the rotation vector, times the
            // launcher's FlipFactor.
            if (applyforce < limit)
            {
                applyforce++;
                PhysicCollider.ApplyForce(GetRotatedVector(Rotation) * 250 * 3 * launcher.FlipFactor);
            }
            else if (applyforce == limit)
            {
                // applyforce never passes 3, so every Update after the third lands here and keeps
                // rotation free.
                PhysicCollider.FixedRotation = false;
            }
        }

        #region Sandbox Methods

        public override void Dispose()
        {
            IsAlive = false;
            base.Dispose();
            // Only a plane that welded to an item has a joint to remove.
            if (WeldJoint != null)
                PhysicsSimulation.RemoveJoint(WeldJoint);
        }

        #endregion
    }
}
