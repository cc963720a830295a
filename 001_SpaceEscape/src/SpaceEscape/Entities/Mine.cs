/*
 * A floating explosive. It is a circular sensor body that pings a sonar sound, with its volume set
 * by distance to the local player. It explodes on contact with any ship or chase entity: it
 * removes its own body, marks itself for disposal and triggers a level blast. If a chase entity
 * set it off, it also counts toward an achievement.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Utilities;
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using VerticesEngine.Audio;

namespace SpaceEscape.Entities
{
    public class Mine : BaseEntity
    {
        public Mine(Vector2 Position) : base(EntitiesKeys.Mine, Position)
        {
      
            // Radius is declared below, but its initializer runs before this constructor body, so
            // the collider radius is 4.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, Radius, 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.Restitution = 0.65f;
            PhysicCollider.IsSensor = true;
            PhysicCollider.UserData = this;
            PhysicCollider.OnCollision += PhysicCollider_OnCollision;
            Scale = 5;
        }

        int count;

        public bool HasExploded;
        public float Radius = 4;
        float TapPress = 1;

        Rectangle SprtShtLocUnder = new Rectangle(128, 192, 63, 63);
        public override void Update()
        {

            base.Update();


            count++;
            

            // Pings once every 60 updates. The volume is 1 - d/5000, so at 2500 units it is 0.5,
            // and at 5000 or more no sound plays.
            if(count % 60 == 0)
            {
                float volume = 1 - (LocalPlayerShip.Position - Position).Length() / 5000f;
                if(volume > 0)
                    vxAudioManager.PlaySound(this, SoundEffectKey.Sonar, volume, 0, true);

                TapPress = 0;
            }


        }



        private bool PhysicCollider_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            object objectb = fixtureB.Body.UserData;
            // Contacts with anything other than a ship or chase entity are ignored.
            if (objectb is ShipBase || objectb is ChaseEntityBaseClass)
            {
                HasExploded = true;
                // The body is removed here directly, and also marked for disposal, so the mine
                // stops colliding before it is disposed.
                PhysicsSimulation.RemoveBody(PhysicCollider);
                MarkForDisposal();
                Level.DoBlast(Position);
                if(objectb is ChaseEntityBaseClass)
                {
                    Level.IncAchievemnt(Achievments.Destroy7Mines);
                }
            }

            return true;
        }


    }
}
