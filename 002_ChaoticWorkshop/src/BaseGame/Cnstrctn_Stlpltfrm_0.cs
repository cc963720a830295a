/*
 * A steel platform item: a 64 by 32 pixel rectangle body with metal material and no bounce.
 */
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ChaoticWorkshop.SDK;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.ContentManagement;
using ChaoticWorkshop.SDK.Entities;

namespace ChaoticWorkshop.BaseGame
{
	[vxRegisterAsSandboxEntity("Steel Platform", ContentPackType.BaseGame, ItemTypeGroup.Construction, 288, 144, 64, 36)]
	public class Cnstrctn_Stlpltfrm_0 : BaseGameSandboxItem
	{
		public Cnstrctn_Stlpltfrm_0(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Cnstrctn_Stlpltfrm_0, position, false)
		{
			// The size is given in pixels and converted to simulation units; the body has density
			// 1 and is centred on Position.
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(32), 1, ConvertUnits.ToSimUnits(Position), null);
			// Restitution 0 means bodies that land on the platform do not bounce off it.
			PhysicCollider.Restitution = 0;

			SetMaterialType(ItemMaterialType.Metal);
		}
	}
}
