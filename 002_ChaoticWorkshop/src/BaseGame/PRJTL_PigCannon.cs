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
using ChaoticWorkshop.BaseGame;
using VerticesEngine.Graphics.Animation;
using VerticesEngine.Profile;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// Object that, when turned on, fires a pig projectile
    /// </summary>
    [vxRegisterAsSandboxEntity("Pig Cannon", ContentPackType.BaseGame,
          ItemTypeGroup.Projectile, 352, 704, 138, 64,
          EntityType.Object)]
    public class Prjtl_PigCannon : BaseGameSandboxItem
	{

        /// <summary>
		/// Initializes a new instance of the <see cref="Prjtl_PigCannon"/> class.
		/// </summary>
		public Prjtl_PigCannon(ChaoticBaseLevelScene level, Vector2 position)
			: base(level, ItemTypes.Prjtl_PigCannon,position, false)
		{
			// Create the physics body.
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
				ConvertUnits.ToSimUnits(102),
				ConvertUnits.ToSimUnits(64),
				1.0f,
				ConvertUnits.ToSimUnits(Position));

			// The cannon can be turned on by a switch, and UserData lets contacts map back to this
			// entity.
			HasOnTexture = true;
			PhysicCollider.UserData = this;

			PhysicCollider.Restitution = 0.25f;

			IsElectricItem = true;
		}

		protected override void OnSimulationStop()
		{
			HasFired = false;

			base.OnSimulationStop();
		}

		/// <summary>
		/// Ensures one shot per run; it is reset on simulation stop.
		/// </summary>
		bool HasFired = false;

		float DirectionFactor = 1.0f;

		public override void OnDirectionFlip()
		{
			// Stored so the shot can follow the flip; firing itself uses FlipFactor.
			DirectionFactor *= -1;
			base.OnDirectionFlip();
		}

		public override void TurnOn()
		{
			base.TurnOn();

			// Fires once a run (OnSimulationStop re-arms it). The pig ignores the
			// barrel so it is not pushed out by overlap.
			if (!HasFired && CurrentLevel.SimulationStatus == SimulationStatus.Running)
			{
				HasFired = true;
				
				Ball_LilPiggy pig = new Ball_LilPiggy(CurrentLevel, Position, true);
				PhysicCollider.IgnoreCollisionWith(pig.PhysicCollider);
				pig.SimulationStatus = SimulationStatus.Running;
				// Offsets the pig by 50 from the cannon's position, in the direction it faces.
				pig.PhysicCollider.Position += FlipFactor * ConvertUnits.ToSimUnits(new Vector2((float)Math.Cos(PhysicCollider.Rotation),
					(float)Math.Sin(PhysicCollider.Rotation + 125)) * 50);

				// The force is scaled by the pig's mass, so it gains the same speed whatever its
				// mass.
				pig.PhysicCollider.ApplyForce(new Vector2((float)Math.Cos(PhysicCollider.Rotation),
					(float)Math.Sin(PhysicCollider.Rotation)) * 5000 *FlipFactor* pig.PhysicCollider.Mass);
			}
		}
	}
}
