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
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.BaseGame;

namespace ChaoticWorkshop.BaseGame
{
	/// <summary>
	/// The barrel is sized 48x72 pixels with a mass of 12, and it is given the Metal material type
	/// despite its name.
	/// </summary>
	[vxRegisterAsSandboxEntity("Wooden Barrel", ContentPackType.BaseGame,
	  ItemTypeGroup.Explosives, 872, 567, 72, 100,
	  EntityType.Object)]
	public class Exp_WoodenBarrel : ChaoticBaseExplosiveItem
	{
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Exp_WoodenBarrel"/> class.
		/// </summary>
		public Exp_WoodenBarrel(ChaoticBaseLevelScene level, Vector2 position)
			: base(level, position)
		{
			// Set the material type.
			SetMaterialType(ItemMaterialType.Metal);

			// Create the physics body.
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
				ConvertUnits.ToSimUnits(48), 
				ConvertUnits.ToSimUnits(64+8),
				1.0f,
				ConvertUnits.ToSimUnits(Position));

			// Set mass
			PhysicCollider.Mass = 12;

			// Set restitution.
			PhysicCollider.Restitution = 0.25f;

			// Collisions go to the explosive base class's handler.
			PhysicCollider.OnCollision += OnEntityCollision;

		}


	}
}
