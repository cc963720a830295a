/*
 * A satellite that drifts right at a constant speed and beeps every 60 frames, more quietly the
 * farther it is from the local player. It is destroyed with a blast, counting toward an
 * achievement, when a ship, a missile or an ion blast touches it.
 */
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics.Contacts;
using System;
using VerticesEngine;

namespace SpaceEscape.Entities
{
	public class Satellite : BaseEntity
	{
		private int count;

		public bool HasExploded;
		public float Radius = 4;

		public Satellite(Vector2 Position)
			: base(EntitiesKeys.Satilite, Position)
		{
			
			PhysicCollider = BodyFactory.CreateCircle(Scene.PhysicsSimulation, Radius, 1f, ConvertUnits.ToSimUnits(Position));
			PhysicCollider.BodyType = BodyType.Dynamic;
			PhysicCollider.FixedRotation = true;
			PhysicCollider.Restitution = 0.65f;
			PhysicCollider.IsSensor = true;
			PhysicCollider.UserData = this;
			PhysicCollider.OnCollision += PhysicCollider_OnCollision;

			Rotation = (float)(Math.PI / 4);
			Scale = 2f;
		}

		public override void Update()
		{
			base.Update();
			count++;
			// Velocity is overwritten every frame, so nothing else can change its drift.
			PhysicCollider.LinearVelocity = Vector2.UnitX * 5;

			
			if (count % 60 == 0)
			{
				// Clamped linear falloff gives full volume at the player, 0.6 at 2000 units and
				// silence from 5000 units on.
				var ll = 1f-MathHelper.Clamp((LocalPlayerShip.Position - Position).Length() / 5000, 0, 1);
				
				vxAudioManager.PlaySound(this, SoundEffectKey.Coin, ll, -0.25f);
			}	
		}
		bool PhysicCollider_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
		{

			var other = fixtureB.Body.UserData;

			if (other is ShipBase || other is HeatSeekerMissile || other is RaptorHomingMissiles || other is WaspMissle || other is IonCannonBlast)
			{
				HasExploded = true;
				// The body leaves the simulation immediately, while the entity itself is only
				// marked for disposal.
				PhysicsSimulation.RemoveBody(PhysicCollider);
				MarkForDisposal();
				Level.DoBlast(Position);

				if (other is ShipBase || other is HeatSeekerMissile || other is RaptorHomingMissiles || other is WaspMissle || other is IonCannonBlast)
				{
					Level.IncAchievemnt(Achievments.Destroy5Satellites);
				}
			}

			return true;
		}
	}
}
