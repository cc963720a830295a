/*
 * A corner air duct item: a texture-shaped sensor body with two edge bodies that revolute joints
 * hold to it. The duct itself stays a sensor in both simulation states, and the edges, as
 * Cnstrctn_Duct_Edge, act as its solid walls while the simulation runs. Contacts made while the
 * simulation runs raise a counter that fades the duct to half alpha until the bodies separate. The
 * duct draws itself in PostDraw, and its Draw override is empty.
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
	[vxRegisterAsSandboxEntity("Air Duct Corner", ContentPackType.BaseGame, ItemTypeGroup.Construction, 288, 236, 80, 84)]
	public class Cnstrctn_Duct_90 : BaseGameSandboxItem
	{
		/// <summary>
		/// Raised only while the simulation runs but lowered on every separation, so it can drop
		/// below zero; Update clamps it back to 0.
		/// </summary>
		private int CollidingBodiesCount = 0;

		/// <summary>
		/// Static and shared by all corners; it must hold a texture before the first corner is
		/// built.
		/// </summary>
		public static Texture2D PhysicsTexture;

		Cnstrctn_Duct_Edge edge0, edge1;

		public Cnstrctn_Duct_90(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Cnstrctn_Duct_90, position, false)
		{
			PhysicCollider = GetBodyFromTexture(PhysicsTexture, PhysicsSimulation);
			PhysicCollider.Position = ConvertUnits.ToSimUnits(position);
			PhysicCollider.FixedRotation = true;
			SetInitialSensorState(true);
			PhysicCollider.OnCollision += CharacterOnCollision;
			PhysicCollider.OnSeparation += CharacterOnSeparation;


            // The edge is centred at position - offset, which is (20, -20) pixels from the duct.
            // Its joint anchor sits at +offset from that centre, which brings the joint point back
            // onto the duct's centre.
            Vector2 positionOffset = new Vector2(-20f, 20f);
            edge0 = new Cnstrctn_Duct_90_OEdge(this, CurrentLevel, position-positionOffset);
            JointFactory.CreateRevoluteJoint(PhysicsSimulation,edge0.PhysicCollider, PhysicCollider, ConvertUnits.ToSimUnits(positionOffset), ConvertUnits.ToSimUnits(Vector2.Zero), false);

            // The second edge is centred at (-34, 34) pixels from the duct, and its anchor again
            // lands on the duct's centre.
            positionOffset = new Vector2(34f, -34f);
            edge1 = new Cnstrctn_Duct_90_IEdge(this, CurrentLevel, position-positionOffset);
            JointFactory.CreateRevoluteJoint(PhysicsSimulation,edge1.PhysicCollider, PhysicCollider, ConvertUnits.ToSimUnits(positionOffset), ConvertUnits.ToSimUnits(Vector2.Zero), false);
		}

		public override void Update()
		{
			CollidingBodiesCount = MathHelper.Max(0, CollidingBodiesCount);

			if (CollidingBodiesCount > 0)
			{
				Alpha_Req = 0.50f;
			}
			else
			{
				Alpha_Req = 1f;
			}

			// Eases Alpha toward the target a step per frame instead of jumping, so the fade is
			// gradual.
			Alpha = vxMathHelper.Smooth(Alpha, Alpha_Req, AlphaChnageSteps);

			base.Update();
		}

		/// <summary>
		/// Returning true lets the contact go ahead; only contacts made while the simulation runs
		/// are counted.
		/// </summary>
		bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
		{
			if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
			{
				CollidingBodiesCount++;
				Alpha_Req = 0.50f;
			}
			return true;
		}

		void CharacterOnSeparation(Fixture fixtureA, Fixture fixtureB)
		{
			Alpha_Req = 1f;
			CollidingBodiesCount--;
		}

		/// <summary>
		/// The edges are separate items held only by this duct, so the duct disposes them before
		/// itself.
		/// </summary>
		public override void Dispose()
		{
			edge0.Dispose();
			edge1.Dispose();
			base.Dispose();
		}

		protected override void OnSimulationStart()
		{
			base.OnSimulationStart();

			// The duct stays a sensor in both states so bodies pass through its area, while the
			// edges supply the walls.
			IsSensor = true;
		}

		protected override void OnSimulationStop()
		{
			base.OnSimulationStop();

			IsSensor = true;
		}

		public override void PostDraw(string renderpass)
		{
			// Drawing is done here through base.Draw, because the Draw override below draws
			// nothing during the normal pass.
			base.Draw(CurrentLevel.ActiveCamera, renderpass);
			base.PostDraw(renderpass);
		}

		public override void Draw(vxCamera camera, string renderpass)
		{
		}
	}

	/// <summary>
	/// The edge that reloads its texture on each construction and writes it to the shared static
	/// field.
	/// </summary>
	public class Cnstrctn_Duct_90_OEdge : Cnstrctn_Duct_Edge
	{
		public static Texture2D PhysicsTexture;

        public Cnstrctn_Duct_90_OEdge(Cnstrctn_Duct_90 Parent, ChaoticBaseLevelScene level, Vector2 position) : base(Parent, level, position)
		{
			this.Parent = Parent;
			PhysicsTexture = vxEngine.Instance.Game.Content.Load<Texture2D>("Textures/Items/Ducts/Duct_Corner_OEdg");
			PhysicCollider = GetBodyFromTexture(PhysicsTexture, PhysicsSimulation, BodyType.Dynamic);
			PhysicCollider.Position = ConvertUnits.ToSimUnits(Position);
			SetInitialSensorState(true);
			HasLockTexture = false;
			PhysicCollider.BodyType = BodyType.Dynamic;
			PhysicCollider.Restitution = 0;
			PhysicCollider.FixedRotation = true;
            // The sprite pivot is three quarters of the texture width minus 8, and a quarter of
            // its height plus 8.
            Origin = new Vector2((PhysicsTexture.Width*3)/4 - 8, PhysicsTexture.Height / 4 + 8);
		}
	}

	public class Cnstrctn_Duct_90_IEdge : Cnstrctn_Duct_Edge
	{
		public static Texture2D PhysicsTexture;

        public Cnstrctn_Duct_90_IEdge(Cnstrctn_Duct_90 Parent, ChaoticBaseLevelScene level, Vector2 position) : base(Parent, level, position)
		{
			PhysicsTexture = vxEngine.Instance.Game.Content.Load<Texture2D>("Textures/Items/Ducts/Duct_Corner_IEdg");
			PhysicCollider = GetBodyFromTexture(PhysicsTexture, PhysicsSimulation, BodyType.Dynamic);
			PhysicCollider.Position = ConvertUnits.ToSimUnits(Position);
			SetInitialSensorState(true);
			HasLockTexture = false;
			PhysicCollider.BodyType = BodyType.Dynamic;
			PhysicCollider.Restitution = 0;
			PhysicCollider.FixedRotation = true;
			Origin = new Vector2(PhysicsTexture.Width - 70,PhysicsTexture.Height / 4 +48);
		}
	}
}
