/*
 * A slanted steel platform whose body is a four-vertex parallelogram, slanted one way in the
 * constructor. OnDirectionFlip removes that body and builds a mirrored one in the same place.
 */
using FarseerPhysics;
using FarseerPhysics.Common;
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
	[vxRegisterAsSandboxEntity("Slanted Steel Platform", ContentPackType.BaseGame, ItemTypeGroup.Construction, 96, 324, 64, 64)]
	public class Cnstrctn_Stlpltfrm_45 : BaseGameSandboxItem
	{
		public Cnstrctn_Stlpltfrm_45(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Cnstrctn_Stlpltfrm_45, position, false)
		{
			// In pixels, the left side runs from y 0 to 32 and the right side from y 0 to -32, so
			// the top and bottom edges each change by 32 pixels over a width of 64.
			Vertices vs = new Vertices(4);
			vs.Add(ConvertUnits.ToSimUnits(new Vector2(-32, 0)));
			vs.Add(ConvertUnits.ToSimUnits(new Vector2(-32, 32)));
			vs.Add(ConvertUnits.ToSimUnits(new Vector2(32, 0)));
			vs.Add(ConvertUnits.ToSimUnits(new Vector2(32, -32)));

			PhysicCollider = BodyFactory.CreatePolygon(PhysicsSimulation, vs, 1);
			PhysicCollider.Position = ConvertUnits.ToSimUnits(position);

			SetMaterialType(ItemMaterialType.Metal);
		}

		public override void OnDirectionFlip()
		{
			base.OnDirectionFlip();

			// The old position is kept because the body is removed and a new one is created in its
			// place.
			Vector2 old = PhysicCollider.Position;
			// A dir of -1 negates every vertex's x for the Left direction, mirroring the slant;
			// any other direction keeps the constructor's shape.
			float dir = 1;
			if (ItemDirection == VerticesEngine.ItemDirection.Left)
			{
				dir = -1;
			}

			PhysicsSimulation.RemoveBody(PhysicCollider);

			Vertices vs = new Vertices(4);
			vs.Add(ConvertUnits.ToSimUnits(new Vector2(dir * -32, 0)));
			vs.Add(ConvertUnits.ToSimUnits(new Vector2(dir * -32, 32)));
			vs.Add(ConvertUnits.ToSimUnits(new Vector2(dir * 32, 0)));
			vs.Add(ConvertUnits.ToSimUnits(new Vector2(dir * 32, -32)));

			// The new body gets FixedRotation and UserData pointing back to this item, both set
			// only here.
			PhysicCollider = BodyFactory.CreatePolygon(PhysicsSimulation, vs, 1);
			PhysicCollider.Position = old;
			PhysicCollider.FixedRotation = true;
			PhysicCollider.UserData = this;
		}
	}
}
