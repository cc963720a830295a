/*
 * A straight air duct: an 80 by 64 pixel sensor rectangle with two 80 by 2 pixel edge bars held to
 * it by revolute joints, and the same contact counter and half-alpha fade as the corner duct.
 * Cnstrctn_Duct_Edge is also declared here as the base of all duct edges. An edge is a dynamic
 * sensor that ignores gravity while the level is edited and becomes a static solid body while the
 * simulation runs. It copies its parent's rotation on each update.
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
	[vxRegisterAsSandboxEntity("Air Duct Straight", ContentPackType.BaseGame, ItemTypeGroup.Construction, 368, 252, 80, 68)]
	public class Cnstrctn_Duct_Striaght : BaseGameSandboxItem
	{
		private int CollidingBodiesCount = 0;

		Cnstrctn_Duct_Edge edge0, edge1;

		public Cnstrctn_Duct_Striaght(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Cnstrctn_Duct_Striaght, position, false)
		{
			// 80 by 64 pixels converted to simulation units, with density 1, centred on Position.
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(80), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position), null);
			PhysicCollider.Restitution = 0;
			SetInitialSensorState(true);
			PhysicCollider.OnCollision += CharacterOnCollision;
			PhysicCollider.OnSeparation += CharacterOnSeparation;
			// With offset (0, -32), edge0 is centred 32 pixels below the duct. Its joint anchor,
			// 32 pixels above that centre, meets the duct's centre.
			var offset = new Vector2(0, -32);
			edge0 = new Cnstrctn_Duct_Striaght_Edge(this, CurrentLevel, position-offset);
			JointFactory.CreateRevoluteJoint(PhysicsSimulation,edge0.PhysicCollider,PhysicCollider, ConvertUnits.ToSimUnits(offset), ConvertUnits.ToSimUnits(Vector2.Zero), false);
			edge1 = new Cnstrctn_Duct_Striaght_Edge(this, CurrentLevel, position-offset);
			JointFactory.CreateRevoluteJoint(PhysicsSimulation,edge1.PhysicCollider,PhysicCollider, ConvertUnits.ToSimUnits(-offset), ConvertUnits.ToSimUnits(Vector2.Zero), false);
		}

		public override void Update()
		{
			// The counter can fall below zero because separations are counted even when the
			// simulation was not running; clamping stops it from hiding later contacts.
			CollidingBodiesCount = MathHelper.Max(0, CollidingBodiesCount);

			if (CollidingBodiesCount > 0)
			{
				Alpha_Req = 0.50f;
			}
			else
			{
				Alpha_Req = 1f;
			}

			Alpha = vxMathHelper.Smooth(Alpha, Alpha_Req, AlphaChnageSteps);

			base.Update();
		}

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

		protected override void OnSimulationStart()
		{
			// The duct body stays a sensor in both states; only the edges change between solid and
			// sensor.
			IsSensor = true;
			base.OnSimulationStart();
		}

		protected override void OnSimulationStop()
		{
			IsSensor = true;
			base.OnSimulationStop();
		}

		/// <summary>
		/// The edges are separate items held only by this duct, so the duct disposes them together
		/// with itself.
		/// </summary>
		public override void Dispose()
		{
			edge0.Dispose();
			edge1.Dispose();
			base.Dispose();
		}

		public override void PostDraw(string renderpass)
		{
			// Drawing is done in PostDraw through base.Draw, because the Draw override draws
			// nothing.
			base.Draw(CurrentLevel.ActiveCamera, renderpass);
			base.PostDraw(renderpass);
		}

		public override void DrawDiagramVersion()
		{

			base.DrawDiagramVersion();
		}

		public override void Draw(vxCamera camera, string renderpass)
		{
		}
	}
    
    /// <summary>
    /// The base for duct edges. Subclasses create the body in their constructors, and this class
    /// changes the body's behaviour as the simulation starts and stops.
    /// </summary>
    public class Cnstrctn_Duct_Edge : BaseGameSandboxItem
    {
		protected BaseGameSandboxItem Parent;

        public Cnstrctn_Duct_Edge(BaseGameSandboxItem Parent, ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Item_None, position, true)
        {
            this.Parent = Parent;
            HasLockTexture = false;

		}

		/// <summary>
		/// Runs after the subclass constructor has created PhysicCollider. While the level is
		/// edited, the edge is a dynamic sensor without gravity, so it follows its joint without
		/// falling or blocking anything.
		/// </summary>
		public override void OnFirstUpdate()
		{
			base.OnFirstUpdate();
			PhysicCollider.BodyType = BodyType.Dynamic;
			PhysicCollider.FixedRotation = true;
			IsSensor = true;
			PhysicCollider.IgnoreGravity = true;
		}

		protected override void OnSimulationStart()
		{
			base.OnSimulationStart();

			// While the simulation runs, the edge is static and solid, so other bodies hit it as a
			// wall.
			PhysicCollider.BodyType = BodyType.Static;
			PhysicCollider.FixedRotation = true;
			IsSensor = false;
			PhysicCollider.IgnoreGravity = true;
		}

		protected override void OnSimulationStop()
		{
			base.OnSimulationStop();

			// Returns the edge to its editing state so it can move with the duct again.
			PhysicCollider.BodyType = BodyType.Dynamic;
			PhysicCollider.FixedRotation = true;
			IsSensor = true;
			PhysicCollider.IgnoreGravity = true;
		}
		
		public override void Update()
		{
			base.Update();

			// FixedRotation stops the joint from turning the edge, so its rotation is copied from
			// the parent on every update instead.
			PhysicCollider.Rotation = Parent.PhysicCollider.Rotation;
		}

        public override void Draw(vxCamera camera, string renderpass)
        {
        }
    }

	public class Cnstrctn_Duct_Striaght_Edge : Cnstrctn_Duct_Edge
	{
		public Cnstrctn_Duct_Striaght_Edge(Cnstrctn_Duct_Striaght Parent, ChaoticBaseLevelScene level, Vector2 position) : base(Parent, level, position)
		{
			// A thin 80 by 2 pixel bar; its visible texture is built from the shape of this body's
			// first fixture.
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(80), ConvertUnits.ToSimUnits(2), 1, ConvertUnits.ToSimUnits(Position), null);
			SetInitialSensorState(true);
			PhysicCollider.Restitution = 0;
			HasLockTexture = false;
			Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Brass, Color.AliceBlue,1);
		}
	}
}
