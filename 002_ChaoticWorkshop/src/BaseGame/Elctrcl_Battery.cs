/*
 * Defines a battery item as a plain 64 by 32 rectangle collider with no bounce. It adds no
 * behaviour of its own beyond its base item type.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Audio;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
	public class Elctrcl_Battery : BaseGameSandboxItem
	{
		public Elctrcl_Battery(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Elctrcl_Battery, position)
		{
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(32), 1, ConvertUnits.ToSimUnits(Position));
            // A restitution of 0 stops the battery from bouncing off whatever it lands on.
            PhysicCollider.Restitution = 0f;
		}
	}
}
