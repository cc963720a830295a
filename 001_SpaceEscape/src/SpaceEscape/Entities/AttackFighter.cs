/*
 * A chasing fighter that steers toward its target ship and fires shots from alternating sides once
 * it has stayed aimed long enough. It can be destroyed by missiles, mines, ion blasts or
 * accumulated shot damage. Update advances a frame counter and a lock-on counter. The collision
 * handler reads the same frame counter, so the fighter cannot be killed during its first 100
 * updates after OnEnabled resets it. OnEnabled also restores health and isAlive, so a reused
 * instance starts fresh.
 */
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using System;
using VerticesEngine;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics.Contacts;
using SpaceEscape.Particles;

namespace SpaceEscape.Entities
{
	public class AttackFighter : ChaseEntityBaseClass
	{
		/// <summary>
		/// Cleared once the fighter is destroyed, so later contacts neither score nor blast again.
		/// </summary>
		bool isAlive = true;
		private int count;
		private int lockonCount;
		/// <summary>
		/// Sign of the sideways gun offset. It flips after each shot, so consecutive shots
		/// alternate between the two sides.
		/// </summary>
		int side = 1;

		float health = 100;

		public AttackFighter(Vector2 Position)
			: base(EntitiesKeys.FighterJet, Position)
		{
			itemScoreValue = 40;

			TurnSpeed = 0.9f;
			Scale = 2f;
			

		}


		public override vxEntity2D GetTarget()
		{
			return TargetShip;
		}

		protected override void InitPhysics()
		{
			PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, 1f, 1f, ConvertUnits.ToSimUnits(Position));
			PhysicCollider.BodyType = BodyType.Dynamic;
			PhysicCollider.Restitution = 0.65f;
			// As a sensor, the circle reports contacts through OnCollision without pushing other
			// bodies.
			PhysicCollider.IsSensor = true;
			PhysicCollider.UserData = this;
			PhysicCollider.OnCollision += PhysicCollider_OnCollision; ;
		}

		protected override bool HasId() => false;


		
		public override void OnEnabled()
		{
			base.OnEnabled();
			
			count = 0;
			health = 100;
			isAlive = true;
		}
		public override void Update()
		{
			base.Update();

			count++;

			Vector2 Dir = GetTarget().Position - Position;
			float SpdExtra = 1.2f;
			Speed = vxMathHelper.Smooth(Speed, SpdExtra, 10f);
			Dir.Normalize();

			// Counts consecutive frames where the heading lies within about 26 degrees of the line
			// to the target (dot above 0.9). The absolute value also counts a target lying
			// straight behind.
			if (Math.Abs(Vector2.Dot(Dir, CurrentDirection)) > 0.9f)
			{
				lockonCount++;
			}
			else
			{
				lockonCount = 0;
			}

			// After more than 30 locked frames it fires on every 5th frame, for example frames 35,
			// 40 and 45. Each shot starts 75 units to one side along the body's rotated vector.
			if (lockonCount > 30 && count % 5 == 0)
			{
				Vector2 position = Position+(float)(side*75)*vxMathHelper.GetRotatedVector(PhysicCollider.Rotation);
				side *= -1;
				// Volume falls linearly with distance: 1 at zero, 0.5 at 2500 units, and zero or
				// less from 5000 on, where the ll > 0 check skips the sound.
				var ll = 1-((TargetShip.Position - Position).Length() / 5000f);

				((PewPewPews)VerticesEngine.vxEngine.Instance.CurrentScene.ParticleSystem.SpawnParticle(ParticleTypes.PewPewPews, this)).Speed=Speed*4;
				float fx = 0.25f;
				if (count % 10 == 0 && ll > 0) vxAudioManager.PlaySound(this, SoundEffectKey.PewPew1, ll, (0.5f - vxRandom.GetRandomValue()) * fx);

			}

			
		}

		protected override void OnDisposed()
		{
			base.OnDisposed();
			PhysicCollider.OnCollision -= PhysicCollider_OnCollision; ;
		}


		public override void Explode()
		{
			base.Explode();
			isAlive = false;
		}
		public override bool PhysicCollider_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
		{
			if (IsEnabled)
			{
				var other = fixtureB.Body.UserData;

				// The count check gives a grace period of 100 frames after enabling, and isAlive
				// stops repeated kills.
				if (count > 100 && isAlive)
				{
					if (other is HeatSeekerMissile || other is RaptorHomingMissiles || other is WaspMissle || other is Mine || other is IonCannonBlast)
					{
						isAlive = false;
						MarkForDisposal();
						Level.DoBlast(Position);
						Level.IncAchievemnt(Achievments.Destroy25Fighters);
					}
					if (other is PewPewPews)
					{
						// Each shot removes 20 of the 100 health, so the fifth hit reaches zero.
						// Only a shot from another sender can trigger the kill and the blast.
						health -= 20;
						if (((PewPewPews)other).sender != (object)this)
						{
							if (health <= 0)
							{
								// A shot-down fighter is not disposed here. It stops chasing,
								// spins at a random angular velocity and spawns a score particle
								// worth 15.
								if (IsChaseLogicActivae && IsEnabled)
								{
									IsChaseLogicActivae = false;
									PhysicCollider.AngularVelocity = vxRandom.GetRandomValue(-20, 20);
									((ScoreParticle)Level.ParticleSystem.SpawnParticle(ParticleTypes.ScoreParticle, this)).ScoreValue = 15;
									countdown -= (1/(float)vxRandom.GetRandomValue(0,10));
								}

								
								isAlive = false;
								
								Level.IncAchievemnt(Achievments.Destroy25Fighters);
							}
							Level.DoBlast(Position);
						}
					}
				}
			}
			// Returning false tells Farseer to disable this contact, so the fighter never
			// physically responds to it.
			return false;
		}
	}
}
