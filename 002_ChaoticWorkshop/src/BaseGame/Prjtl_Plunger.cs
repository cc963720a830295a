/*
 * Simulates a plunger projectile fired by the plunger cannon. It starts as a thin dynamic sensor
 * with locked rotation and is pushed along its rotation for its first three updates, scaled by the
 * cannon's FlipFactor, before rotation is unlocked. On its first qualifying contact it sticks: it
 * welds to a solid item, or it turns static when it hits a body with no sandbox entity. Dispose
 * removes the weld.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.Particles;
using FarseerPhysics;
using FarseerPhysics.Controllers;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Particles;
using VerticesEngine.Audio;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// The plunger.
    /// </summary>
    public class Prjtl_Plunger : ChaoticParticleBaseClass
    {
        private Prjtl_PlungerCannon PlungerCannon;
        /// <summary>
        /// Set on the first qualifying contact; later contacts are ignored.
        /// </summary>
        private bool IsStuck;
        private WeldJoint WeldJoint;
        int applyforce = 0;
        int limit = 3;

        public Prjtl_Plunger(ChaoticBaseLevelScene level, Prjtl_PlungerCannon PlungerCannon, Vector2 position)
            : base(level, new Rectangle(648, 672, 72, 48), 0, true)
        {
            this.PlungerCannon = PlungerCannon;

            PhysicCollider = BodyFactory.CreateRectangle(PlungerCannon.PhysicsSimulation, ConvertUnits.ToSimUnits(72), ConvertUnits.ToSimUnits(4), 3, ConvertUnits.ToSimUnits(position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Restitution = 0;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.OnCollision += new OnCollisionEventHandler(PhysicsBody_OnCollision);
            PhysicCollider.UserData = this;
            IsSensor = true;
            ParticleLayer = vxEnumParticleLayer.Foreground;
        }

        private bool PhysicsBody_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (!IsStuck)
            {
                // The handler sits on the plunger's own body, so fixtureB belongs to whatever was
                // hit.
                var entity = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);
                if (entity != null)
                {
                    // Sticks only to solid items that are not a plunger cannon, so it passes
                    // through its own launcher.
                    if (entity.EntityType == EntityType.Item && !entity.IsSensor && entity.ItemType != typeof(Prjtl_PlungerCannon).Name)
                    {
                        IsStuck = true;
                        // The weld anchors the struck body at its origin and the plunger at the
                        // current position difference of the two bodies, holding them roughly
                        // where they met; the plunger then stops being a sensor.
                        WeldJoint = JointFactory.CreateWeldJoint(PhysicsSimulation, fixtureB.Body, fixtureA.Body, Vector2.Zero, fixtureB.Body.Position - fixtureA.Body.Position, false);
                        IsSensor = false;
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad3, 1, 0);
                    }
                }
                else
                {
                    // A body without a sandbox entity stops the plunger by making it static
                    // instead of welding.
                    IsStuck = true; 
                    PhysicCollider.IsStatic = true;
                }
            }

            // Returning true lets every contact proceed normally, whether or not the plunger
            // stuck.
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (applyforce < limit)
            {
                applyforce++;
                // Each of the three pushes is 600 along the rotation's unit vector, times the
                // cannon's FlipFactor.
                PhysicCollider.ApplyForce(GetRotatedVector(Rotation) * 200 * 3 * PlungerCannon.FlipFactor);
            }
            else if (applyforce == limit)
            { PhysicCollider.FixedRotation = false; 
            }
        }

        public override void Dispose()
        {
            IsAlive = false;
            base.Dispose();
            if (WeldJoint != null)
            {
                // Removing the weld frees the struck item once the plunger is gone.
                PhysicsSimulation.RemoveJoint(WeldJoint);
            }
        }
    }
}
