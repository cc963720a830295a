/*
 * A cactus with a 64x64 body that freezes whatever it touches. Its collision handler makes the
 * other body static and counts the hit. It rejects the contact only when no other fixture is
 * given.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics;
using VerticesEngine;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine.Graphics;
using VerticesEngine.Graphics.Animation;
using VerticesEngine.Utilities;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.BaseGame;

namespace ChaoticWorkshop.BaseGame
{
	[vxRegisterAsSandboxEntity("Cactus",ContentPackType.BaseGame,
	  ItemTypeGroup.Miscelanous,960,592,64,80,
	  EntityType.Object)]
	public class Misc_Cactus : BaseGameSandboxItem
	{
		public static Texture2D PhysTexture;

		public Misc_Cactus(ChaoticBaseLevelScene level, Vector2 position)
			: base(level, ItemTypes.Misc_Cactus,position)
		{
			// Create the physics body.
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
				ConvertUnits.ToSimUnits(64),
				ConvertUnits.ToSimUnits(64),
				1.0f,
				ConvertUnits.ToSimUnits(Position));
			
			PhysicCollider.Restitution = 0.25f;

			PhysicCollider.OnCollision += OnEntityCollision;

			// Recenter position.
			Position = position;
		}
		
		/// <summary>
		/// Runs whether or not the simulation is running, so a touch in either state freezes the
		/// other body.
		/// </summary>
		public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
		{
			if (fixtureB != null)
			{
				// The other body stays stuck where it touched until its type is changed back.
				fixtureB.Body.BodyType = BodyType.Static;
			}
			else
				return false;

			BounceCount++;

			// Returning true lets the contact resolve against the now-static body.
			return true;
		}
	}
}
