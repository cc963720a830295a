/*
 * A turret that turns to face the local player every update. Every 5th frame, while within
 * FiringRange, it spawns a shot particle and alternates the firing side. It plays the shot sound
 * only on every 10th frame, at a volume set by distance. A static counter tracks live platforms:
 * each construction increments it and each disposal decrements it. Contact with a ship or chase
 * entity destroys the platform, awards 50 points and triggers a blast. The listed missile types
 * also count toward an achievement.
 */
using System;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Particles;
using SpaceEscape.Particles;


namespace SpaceEscape.Entities
{
    public class OrbitalGunPlatform : BaseEntity
    {

        public static int FiringRange = 4000;
        /// <summary>
        /// The count goes up in the constructor and down in OnDisposed. A platform that is built
        /// but never disposed stays counted.
        /// </summary>
        public static int activeCount = 0;

        public bool HasExploded;
        float bodyRadius = 4;
        int firingSide = 1;

        public OrbitalGunPlatform(Vector2 Position) : base(EntitiesKeys.OrbitalCannon, Position)
        {
            PhysicCollider = BodyFactory.CreateCircle(Scene.PhysicsSimulation, bodyRadius, 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.Restitution = 0.65f;
            PhysicCollider.IsSensor = true;
            PhysicCollider.UserData = this;
            PhysicCollider.OnCollision += PhysicCollider_OnCollision;
            Scale = 5;

            activeCount++;
        }

        protected override void OnDisposed()
        {
            base.OnDisposed();
            activeCount--;
        }
        public override void Update()
        {
            base.Update();
            Vector2 direction = LocalPlayerShip.Position - Position;
            float distance = direction.Length();
            direction.Normalize();

            // The rotation is derived from the reversed direction and then negated, to turn the
            // sprite toward the player.
            PhysicCollider.Rotation = -vxMathHelper.GetRotationFromDirection(-direction);

            // Frame-count gating: a shot every 5 frames, and a sound every 10 frames, since every
            // multiple of 10 is also a multiple of 5.
            if((vxTime.FrameCount % 5) == 0)
            {
                if (distance < FiringRange)
                {
                    Vector2 position = Position + (firingSide * 75) * vxMathHelper.GetRotatedVector(PhysicCollider.Rotation);
                    // firingSide flips between 1 and -1 on each shot.
                    firingSide *= -1;

                    // Firing requires d < 4000, so vol here is above 0.2. For example, at 2500
                    // units it is 0.5.
                    float vol = 1 - (LocalPlayerShip.Position - Position).Length() / 5000f;
                    vxParticleSystem.Instance.Spawn<PewPewPews>(this);

                    float varience = 0.25f;
                    if((vxTime.FrameCount % 10) == 0 && vol > 0)
                        vxAudioManager.PlaySound(this, SoundEffectKey.PewPew1, vol, (0.5f - vxRandom.GetRandomValue()) * varience, true);
                }
            }
        }

        private bool PhysicCollider_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            object objectb = fixtureB.Body.UserData;
            // Only ships and chase entities destroy the platform. The score particle and blast are
            // the same for either.
            if (objectb is ShipBase || objectb is ChaseEntityBaseClass)
            {
                HasExploded = true;
                PhysicsSimulation.RemoveBody(PhysicCollider);
                MarkForDisposal();
                ((ScoreParticle)Level.ParticleSystem.SpawnParticle(ParticleTypes.ScoreParticle, this)).ScoreValue = 50;
                Level.DoBlast(Position);

                // The achievement counts only when the destroyer is one of these types.
                if(objectb is HeatSeekerMissile || objectb is RaptorHomingMissiles || objectb is WaspMissle || objectb is Mine || objectb is IonCannonBlast)
                {
                    Level.IncAchievemnt(Achievments.Destroy5OrbitalGuns);
                }
               
            }

            return true;
        }


    }
}
