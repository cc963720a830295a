/*
 * A heavy concrete crate: the constructor builds a 64x64 rectangle body, forces its mass to 100000
 * with restitution 0.25, and routes its contacts to OnEntityCollision. Each contact adds to
 * BounceCount. While the crate has any acceleration, a contact also plays a boulder hit and a
 * bowling-ball hit together, with the pair picked by that count.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Common;
using FarseerPhysics;
using VerticesEngine;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine.Graphics;
using ChaoticWorkshop.SDK.UI;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Audio;
using VerticesEngine.Audio;
using ChaoticWorkshop.BaseGame;

namespace ChaoticWorkshop.BaseGame
{
	/// <summary>
	/// Object(s) can be used as a sort-of brick, that can also be used as object blocker
	/// </summary>
	[vxRegisterAsSandboxEntity("Concrete Crate",ContentPackType.BaseGame,
	  ItemTypeGroup.BallsAndBoxes,947,132,64,66,
	  EntityType.Object)]
	public class Crate_Cncrt : BaseGameSandboxItem
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Crate_Cncrt"/> class.
		/// </summary>
		/// <param name="level">Level.</param>
		/// <param name="position">Position.</param>
		public Crate_Cncrt(ChaoticBaseLevelScene level, Vector2 position)
			: base(level, ItemTypes.Crate_Cncrt,position)
		{
			// Create the physics body.
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
				ConvertUnits.ToSimUnits(64),
				ConvertUnits.ToSimUnits(64),
				10.0f,
				ConvertUnits.ToSimUnits(Position));

			// Make object heavy.
			PhysicCollider.Mass = 100000;

			// Set restitution.
			PhysicCollider.Restitution = 0.25f;

			// Routes this body's contacts to the override below.
			PhysicCollider.OnCollision += OnEntityCollision;

		}

		/// <summary>
		/// Always returns true, so the contact is always resolved.
		/// </summary>
		public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
		{
			// Counted before the acceleration check, so silent contacts still move the sound cycle
			// on.
			BounceCount++;

			// A crate with zero acceleration counts the hit but plays nothing.
			if (Acceleration.Length() > 0)
			{
				// The remainder cycles 1, 2, 0: counts 1, 2 and 3 pick the first, second and third
				// pair, and count 4 picks the first again.
				switch (BounceCount % 3)
				{
					case 1:
						// The third argument is the acceleration length divided by 10, so a length
						// of 5 passes 0.5.
						vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit1, Acceleration.Length()/10, -0.75f);
						vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit1, Acceleration.Length()/10, -0.75f);
						break;
					case 2:
						vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit2, Acceleration.Length()/10, -0.75f);
						vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit2, Acceleration.Length()/10, -0.75f);
						break;
					default:
						vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit3, Acceleration.Length()/10, -0.75f);
						vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit3, Acceleration.Length()/10, -0.75f);
						break;
				}
			}
			return true;
		}
	}
}
