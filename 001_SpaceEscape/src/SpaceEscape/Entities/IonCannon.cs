/*
 * A stationary turret that charges while its heading stays almost exactly on the target and fires
 * an IonCannonBlast after 25 aligned frames. Fire sets HasFired, turns tracking off and sets
 * Cooldown to 100. Reload restores firing and tracking, but only runs while Cooldown is below
 * zero. Once HasExploded is set, the cannon stops aiming, fades to grey and drops 9.81 units per
 * frame. That happens when another cannon's blast hits it, or after more than four chasers have
 * rammed it.
 */
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using System;
using VerticesEngine;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics.Contacts;

namespace SpaceEscape.Entities
{
	public class IonCannon : ChaseEntityBaseClass
	{
		int lockonCount;
		bool isCharged;
		int frameCount;
		private int Cooldown;
		private bool HasFired;
		public bool HasExploded;
		public float Radius = 4;
		private int hits=0;

		public IonCannon(Vector2 Position)
			: base(EntitiesKeys.IonCannon, Position)
		{
			Scale = 4f;
			Speed = 0;
			WarningColour = Color.Red;
		}

		protected override void InitPhysics()
		{
			PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, Radius, 1f, ConvertUnits.ToSimUnits(Position));
			PhysicCollider.BodyType = BodyType.Dynamic;
			PhysicCollider.FixedRotation = true;
			PhysicCollider.Restitution = 0.65f;
			PhysicCollider.IsSensor = true;
			PhysicCollider.UserData = this;
			PhysicCollider.OnCollision += PhysicCollider_OnCollision; ;
		}

		public override void OnEnabled()
		{
			base.OnEnabled();
			Cooldown = 0;
			HasFired = false;
			frameCount = 0;
			isCharged = false;
			HasExploded = false;
			IsTrackIsEnabled = true;
		}
		public override void Update()
		{
			base.Update();

			frameCount++;

			Vector2 Dir = GetTarget().Position - Position;
			Dir.Normalize();

			// Aligned means dot above 0.998, within about 3.6 degrees of the target line, whether
			// facing the target or facing directly away.
			bool Fire = Math.Abs(Vector2.Dot(Dir, CurrentDirection)) > 0.998f;

			WarningColour = Color.Red;

			if (!HasExploded)
			{
				// Charging also requires currentItemLife above 50.
				if (Fire && currentItemLife>50)
				{
					WarningColour = Color.DeepSkyBlue;

					// The charge sound plays once, on the first aligned frame while lockonCount is
					// still zero. isCharged then blocks repeats until Fire clears it.
					if (lockonCount == 0 && isCharged == false && !HasFired)
					{
						isCharged = true;

						vxAudioManager.PlaySound(this, SoundEffectKey.BeamCannonCharge, 0.5f, 0);
						
						Console.WriteLine("Charging!");
					}

					lockonCount++;
				}
				else
				{
					lockonCount = 0;
				}

				// Testing for exactly 25 limits firing to a single frame. Losing alignment earlier
				// resets the count to zero.
				if (lockonCount == 25 && !HasFired)
				{
					this.Fire();
				}
			}
			else
			{
				DisplayColor = vxMathHelper.Smooth(DisplayColor, Color.Gray, 8f);
				Position += Vector2.UnitY * 9.81f;
			}

			if (Cooldown < 0)
				this.Reload();

		}


		private void Fire()
		{
			isCharged = false;

			new IonCannonBlast(this, Position, Rotation);

			lockonCount = 0;
			HasFired = true;
			IsTrackIsEnabled = false;
			Cooldown = 100;
			vxAudioManager.PlaySound(this, SoundEffectKey.BeamCannonFire, 0.15f, 0);
			Console.WriteLine("FIRE!");
		}
		
		private void Reload()
		{
			HasFired = false;
			IsTrackIsEnabled = true;
		}

		public override bool PhysicCollider_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
		{
			if (IsEnabled)
			{
				var other = fixtureB.Body.UserData;

				if (other is IonCannonBlast)
				{
					// The cannon ignores its own blast, so firing does not destroy it.
					if (((IonCannonBlast)other).owner != this)
					{
						LevelScreenBaseClass.AchvmntCntIonCannonsDestroyed+=1;
						Level.DoBlast(Position);
						HasExploded = true;
						vxAudioManager.PlaySound(this, SoundEffectKey.ShipFail5, 0.5f, -0.5f);
					}
				}

				// Ships are exploded with the cannon's type. Chasers are exploded and counted, and
				// the fifth chaser hit (hits above 4) also destroys the cannon.
				if (other is ShipBase || other is ChaseEntityBaseClass)
				{

					if (other is ShipBase)
					{
						((ShipBase)other).Explode(this.GetType());
					}
					else
					{
						((ChaseEntityBaseClass)other).Explode();
						Level.DoBlast(Position);
						this.hits++;
						if (hits>4)
						{
							LevelScreenBaseClass.AchvmntCntIonCannonsDestroyed += 1;
							Level.DoBlast(Position);
							HasExploded = true;
							vxAudioManager.PlaySound(this, SoundEffectKey.ShipFail5, 0.5f, -0.5f);

						}
					}
				}

			}

			return true;
		}
	}
}
