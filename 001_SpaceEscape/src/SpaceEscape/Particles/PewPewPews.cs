/*
 * A bullet particle aimed at the local player's ship. On spawn it starts at the emitter, aims at
 * the ship, and picks a velocity and colour based on whether the emitter is an AttackFighter with
 * a physics body. Update moves the sensor body by that velocity each frame until 300 updates pass.
 * Collisions end the bullet: power-ups and EMP cause a blast, the shield drains, and ships cost
 * the player health. The collision handler is attached on spawn and removed on despawn, so a
 * reused particle does not stack handlers.
 */
using SpaceEscape.Entities;
using System;
using VerticesEngine;
using VerticesEngine.Particles;
using Microsoft.Xna.Framework;

namespace SpaceEscape.Particles
{
    [vxRegisterAsParticleSystem("Pew Pew Pews", 100)]
    public class PewPewPews : PZBBaseParticle
    {
        /// <summary>
        /// Read through Level on every access, so it follows whatever ship the level holds at that
        /// moment.
        /// </summary>
        public ShipBase TargetShip { get { return Level.LocalPlayerShip; } }

        Vector2 ReqDir;
        protected override bool HasId()
        {
            return false;
        }

        /// <summary>
        /// The cast throws if sender is not an AttackFighter.
        /// </summary>
        AttackFighter fighter { get { return (AttackFighter)sender; } }
        int ParticleLife = 300;
        public float Speed = 2f;
        Vector2 velocity;
        public PewPewPews(vxGameplayScene2D scene2D, Vector2 position, int index) : base(EntitiesKeys.OrbitalCannonPewPew, index)
        {
            // A sensor circle with a 16-pixel radius and density 0.1; as a sensor, it reports
            // contacts but is not pushed by them.
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateCircle(Scene.PhysicsSimulation, FarseerPhysics.ConvertUnits.ToSimUnits(16), 0.1f, FarseerPhysics.ConvertUnits.ToDisplayUnits(Position));
            PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Dynamic;
            PhysicCollider.Restitution = 0.65f;
            PhysicCollider.IsSensor = true;
            PhysicCollider.UserData = this;
        }
        public vxEntity2D sender;
        public override vxIParticle OnParticleSpawned(vxGameObject emitter)
        {
            sender = (vxEntity2D)emitter;

            ReqDir = TargetShip.Position - sender.Position;
            ReqDir.Normalize();

            PhysicCollider.OnCollision += PhysicCollider_OnCollision;

            PhysicCollider.Rotation = -vxMathHelper.GetRotationFromDirection(ReqDir);
            PhysicCollider.IsBullet = true;

            // A fighter's bullet takes the fighter's linear velocity times Speed and ignores
            // ReqDir, so fighter velocity (3,0) gives (6,0). Any other sender fires along ReqDir,
            // scaled by Speed and the player ship's SpeedFactor.
            if (sender is AttackFighter && sender.PhysicCollider != null)
            {
                velocity = sender.PhysicCollider.LinearVelocity * Speed;
                DisplayColor = Color.LimeGreen;
            }
            else
            {
                velocity = 1 * Speed * Level.LocalPlayerShip.SpeedFactor * ReqDir;
                DisplayColor = Color.AliceBlue;
            }

            Position = sender.Position;

            // Reset so a reused particle gets its full life again.
            updateCount = 0;

            return base.OnParticleSpawned(emitter);
        }

        protected override vxIParticle OnParticleDespawned()
        {
            PhysicCollider.OnCollision -= PhysicCollider_OnCollision;

            return base.OnParticleDespawned();
        }

        int updateCount;
        public override void Update()
        {
            if (IsAlive)
            {
                if (PhysicCollider != null)
                    PhysicCollider.Position += velocity * vxTime.DeltaTime;

                updateCount++;
                // Life counts Update calls, not seconds: the bullet dies on the 301st update after
                // it spawns.
                if (updateCount > ParticleLife)
                    IsAlive = false;
            }
            base.Update();
        }

        public virtual bool PhysicCollider_OnCollision(FarseerPhysics.Dynamics.Fixture fixtureA, FarseerPhysics.Dynamics.Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (IsAlive)
            {
                // Power-ups and EMP absorb the bullet with a default blast, and the handler
                // returns before the shield and ship checks.
                if (fixtureB.Body.UserData is ShieldPowerUp || fixtureB.Body.UserData is EMPPowerUp || fixtureB.Body.UserData is EMP)
                {
                    IsAlive = false;
                    Level.DoBlast(Position);
                    return false;
                }

                var delta = TargetShip.Position - Position;

                // A hit on the fixture whose UserData is "Shield" flashes the player's shield and
                // drains 0.025 strength.
                if (fixtureB.Body.UserData == "Shield")
                {
                    TargetShip.ShieldBlend = 1;
                    TargetShip.ShieldStrength -= 0.025f;
                    IsAlive = false;

                    var snd = SoundEffectKey.Shield2;
                    // One random number picks the sound. Even numbers give Shield3; odd multiples
                    // of 3 give Shield1; anything else gives Shield2. For example, 6 gives
                    // Shield3, 9 gives Shield1 and 7 gives Shield2.
                    var rnd = (int)vxRandom.GetRandomValue(0, 100);
                    if (rnd % 3 == 0)
                        snd = SoundEffectKey.Shield1;

                    if (rnd % 2 == 0)
                        snd = SoundEffectKey.Shield3;

                    Level.DoBlast(Position, snd);
                }
                // In this branch, the 5 health is taken from TargetShip, the local player ship.
                if (fixtureB.Body.UserData is ShipBase)
                {
                    IsAlive = false;
                    TargetShip.Health -= 5;
                    Level.DoBlast(Position);
                }

            }
            // Returning false from a Farseer OnCollision handler disables the contact.
            return false;
        }
    }
}
