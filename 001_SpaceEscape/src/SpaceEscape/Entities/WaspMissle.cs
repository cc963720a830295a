/*
 * A faster homing missile with a limited life. It targets the shared closest missile when one
 * exists, and otherwise its target ship. It never claims that shared slot through CheckClosest. It
 * explodes when its life runs out or when it touches another missile type, a mine or an ion cannon
 * blast. Its OnShipCollision is empty, so a ship contact deals no damage.
 */
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;

namespace SpaceEscape.Entities
{
    public class WaspMissle : ChaseEntityBaseClass
    {


        float currentMissileLife;
        float missileLife = 5;
        public WaspMissle(Vector2 Position) : base(EntitiesKeys.SeekerMissile, Position)
        {
            Trail.color = Color.Yellow;
            Speed = 1.65f;
            TurnSpeed = 1.75f;
            // Steering and trail steps wait 15 updates, and trail points are added every 2nd
            // update instead of every 4th.
            StartCount = 15;
            treailAdder = 2;
            
          
        }

        protected override void InitPhysics()
        {
            base.InitPhysics();
            // The base constructor calls this, but derived field initializers have already run, so
            // missileLife is 5 before the random amount from GetRandomValue(0, 2) is added.
            missileLife += vxRandom.GetRandomValue(0, 2);
        }

        /// <summary>
        /// Sets the starting heading from a rotation and launches the missile along it.
        /// MissileWoosh must already exist, because its pitch is set without a null check.
        /// </summary>
        public void InitialiseDir(float rotation)
        {
            Rotation = rotation;
            CurrentDirection = -vxMathHelper.GetRotatedVector(Rotation - (MathHelper.Pi / 2));
            CurrentDirection.Normalize();
            PhysicCollider.Rotation = vxMathHelper.GetRotationFromDirection(CurrentDirection);
            PhysicCollider.LinearVelocity = 1 * Speed * Level.LocalPlayerShip.SpeedFactor * CurrentDirection;
            MissileWoosh.Pitch = 1;
        }

        /// <summary>
        /// When a ClosestMissile exists, the wasp chases that entity rather than a flare or ship.
        /// </summary>
        public override vxEntity2D GetTarget()
        {
            if(ClosestMissile != null)
            {
                return ClosestMissile;
            }

            return TargetShip;
        }

        /// <summary>
        /// Left empty so a wasp does not take the shared closest-missile slot by comparing
        /// distances.
        /// </summary>
        public override void CheckClosest()
        {

        }


        /// <summary>
        /// The base disables the missile. The wasp also marks itself for disposal and triggers a
        /// blast at its position.
        /// </summary>
        public override void Explode()
        {
            base.Explode();
            MarkForDisposal();
            Level.DoBlast(_position);
        }

        public override void Update()
        {
            base.Update();

            // Life accumulates in seconds from vxTime.DeltaTime. It explodes once the life passes
            // the missileLife picked in InitPhysics.
            currentMissileLife += vxTime.DeltaTime;

            if (currentMissileLife > missileLife) Explode();


            PhysicCollider.Rotation = -vxMathHelper.GetRotationFromDirection(CurrentDirection);

            if (MissileWoosh != null)
            {
                MissileWoosh.Pitch = 1;
                // The base Update has just set the volume from distance. Multiplying by 1.5 and
                // clamping boosts it: 0.5 becomes 0.75, and anything at or above 0.67 becomes 1.
                MissileWoosh.Volume = MathHelper.Clamp(MissileWoosh.Volume * 1.5f, 0, 1);
            }
        }


        /// <summary>
        /// Replaces the base handler completely: no score, shield or fighter handling. Other
        /// contacts are ignored, and returning true keeps every contact.
        /// </summary>
        public override bool PhysicCollider_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {

            object objectb = fixtureB.Body.UserData;
            if (objectb is HeatSeekerMissile || objectb is RaptorHomingMissiles || objectb is Mine || objectb is IonCannonBlast )
            {
                Explode();
            }

          

            return true;
        }

        public override void OnShipCollision()
        {
        }

        
    }
}
