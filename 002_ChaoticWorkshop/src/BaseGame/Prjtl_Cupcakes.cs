/*
 * Cupcake projectile particle emitted by Prjtl_CupcakeCannon. OnParticleSpawned places it beside
 * the emitter, builds a small sensor circle and records which way the cannon faces. Update then
 * drives it at a fixed speed for its first five frames and frees its rotation after that. On
 * contact it welds to the first sandbox entity it meets and to any other cupcake, so shots pile up
 * and stick. StopSimulation removes the body and Dispose removes the weld.
 */
using System;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics;
using VerticesEngine;
using VerticesEngine.Particles;
using VerticesEngine.Graphics.Animation;
using VerticesEngine.Graphics;
using VerticesEngine.Utilities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ChaoticWorkshop.SDK;
using FarseerPhysics.Factories;
using FarseerPhysics;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Dynamics.Joints;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxParticle("Cupcake Cannon Cupcake", BaseGameParticles.Cupcake, 50)]
    public class Prjtl_Cupcakes : ChaoticParticleBaseClass
    {
        /// <summary>
        /// Set by the first weld; after that only contacts with other cupcakes add welds.
        /// </summary>
        private bool IsStuck;
        WeldJoint weldJoint;

        /// <summary>
        /// Shared by every cupcake, so consecutive spawns get different offsets; reset on
        /// StopSimulation.
        /// </summary>
        static float randomRotation = 0; 

        /// <summary>
        /// -1 when the emitting cannon faces left, which flips the launch velocity.
        /// </summary>
        float FlipFactor = 1;
        /// <summary>
        /// Frames of launch velocity applied so far; limit is how many frames get it.
        /// </summary>
        int applyforce = 0;
        int limit = 5;

        public Prjtl_Cupcakes(vxGameplayScene2D level, Vector2 position, int index) : base(level, new Rectangle(1189, 0, 24, 42), index, true)
        {
            UsesSpriteSheet = true;
            ParticleLayer = vxEnumParticleLayer.FarBackground;
        }
        
        public override void StopSimulation()
        {
            base.StopSimulation();
            randomRotation = 0;
            if (PhysicCollider != null)
            {
                applyforce = 0;
                IsAlive = false;
                // The body is removed and nulled so the next spawn builds a fresh one.
                PhysicsSimulation.RemoveBody(PhysicCollider);
                PhysicCollider = null;
            }
        }

        public override vxIParticle OnParticleSpawned(vxGameObject emitter)
        {
            // Spawns 32 units along X from the emitter, plus a 16-unit offset rotated by
            // randomRotation.
            Position = ((vxEntity2D)emitter).Position + (Vector2.UnitX * 32) + (GetRotatedVector(randomRotation) * 16);
            randomRotation++;
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, 0.375f, 2f, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Restitution = 0f;
            PhysicCollider.OnCollision += PhysicsBody_OnCollision;
            PhysicCollider.UserData = this;


            // A sensor reports contacts without resolving them, so the weld created on collision
            // is what attaches the cupcake.
            PhysicCollider.IsSensor = true;
            IsStuck = false;
            // Skips contact with the cannon that fired it.
            PhysicCollider.IgnoreCollisionWith(((vxEntity2D)emitter).PhysicCollider);

            // The emitter must be a Prjtl_CupcakeCannon, or this cast throws.
            FlipFactor = ((Prjtl_CupcakeCannon)emitter).ItemDirection == ItemDirection.Left ? -1 : 1;
            return base.OnParticleSpawned(emitter);
        }

        bool PhysicsBody_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            if (fixtureB == null)
            {
                Console.WriteLine("NULL");
            }

            var entity = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);

            if (entity != null)
            {
                if (entity.IsSensor)
                {
                    return false;
                }

                // Contacts with a cannon are cancelled as well.
                if (entity.ItemType == typeof(Prjtl_CupcakeCannon).Name)
                {
                    return false;
                }

                // Welds on the first contact with any other entity, and on every contact with
                // another cupcake even when already stuck.
                if (entity.ItemType == typeof(Prjtl_Cupcakes).Name || IsStuck == false)
                {
                    IsStuck = true;
                    // normal points from the other body toward this one; the weld's anchor on this
                    // cupcake is -normal in its local frame, and the other body's anchor is its
                    // origin.
                    Vector2 normal = (fixtureA.Body.Position - fixtureB.Body.Position);
                    normal.Normalize();
                    weldJoint = JointFactory.CreateWeldJoint(PhysicsSimulation, fixtureA.Body, fixtureB.Body, -normal, Vector2.Zero, false);
                }
            }

            return true;
        }

        public override void Update()
        {
            base.Update();
            // For the first five frames the velocity is overwritten with 75 along Rotation times
            // FlipFactor, so gravity and contacts cannot slow the launch.
            if (applyforce < limit)
            {
                applyforce++;
                PhysicCollider.LinearVelocity = GetRotatedVector(Rotation) * 75 * FlipFactor;
            }
            else if (applyforce == limit)
            {
                // From the sixth frame on, the body may spin freely.
                PhysicCollider.FixedRotation = false;
            }
        }

        public override void Dispose()
        {
            applyforce = 0;
            IsAlive = false;
            base.Dispose();
            if (weldJoint != null)
            {
                // The weld is removed here so it does not outlive the particle.
                PhysicsSimulation.RemoveJoint(weldJoint);
            }
        }
    }
}
