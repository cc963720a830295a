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

namespace ChaoticWorkshop.BaseGame
{
	/// <summary>
	/// A small circular sensor that the launch pad trigger creates and moves; it is not registered
	/// as a sandbox item.
	/// </summary>
	public class Env_LnchPd_Detector : BaseGameSandboxItem
	{
		/// <param name="level">Level.</param>
		/// <param name="position">Position.</param>
		public Env_LnchPd_Detector(ChaoticBaseLevelScene level, Vector2 position)
			: base(level, ItemTypes.Item_None,position, false)
		{
			// Create the physics body.
			PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation,
				0.25f,1.0f,
				ConvertUnits.ToSimUnits(Position));

			// Tell the body that it has no lock texture to be rendered on top.
			HasLockTexture = false;

			// Flag as a sensor, so it can be put over other physics objects.
			SetInitialSensorState(true);

			// Restitution is set, but the body is a sensor, so this value plays no part in its
			// contacts.
			PhysicCollider.Restitution = 0.75f;
		}

		public override void Draw(vxCamera cam, string renderpass)
		{
			
		}
	}
}
