/*
 * A decoy flare that registers itself in one of three shared slots on ChaseEntityBaseClass and
 * launches in a fixed direction chosen by its index. It then falls, trails smoke and fades. All
 * three slots are cleared together once any flare is nearly faded or disposed. The flare is
 * removed when a homing missile or chasing entity touches it.
 */
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;
using VerticesEngine;


namespace SpaceEscape.Entities
{
	public class FlareEntity : BaseEntity
	{		
		Vector2 SrtDir;
		int index;
		int i = 0;
		public FlareEntity(Vector2 Position, int i) : base(EntitiesKeys.Flare, Position) 
		{
			index = i;
			// Index 1 starts along (-1,1), index 2 along (1,1) and index 3 along (1,0). Any other
			// index fills no slot.
			if (i == 1)
			{
				ChaseEntityBaseClass.Flare1 = this;
				SrtDir = new Vector2(-1,1);
			}
			if (i == 2)
			{
				ChaseEntityBaseClass.Flare2 = this;
				SrtDir = new Vector2(1,1);
			}
			if (i == 3)
			{
				ChaseEntityBaseClass.Flare3 = this;
				SrtDir = new Vector2(1,0);
			}
			SrtDir.Normalize();
			PhysicCollider = BodyFactory.CreateCircle(Scene.PhysicsSimulation, 3f, 1f, ConvertUnits.ToSimUnits(Position));
			PhysicCollider.BodyType = BodyType.Dynamic;
			PhysicCollider.IsSensor = true;
			PhysicCollider.UserData = this;
			PhysicCollider.OnCollision += PhysicCollider_OnCollision;

		}

		public override void OnFirstUpdate()
		{
			base.OnFirstUpdate();
			// Launch speed is 15 along the normalized start direction, for example about (10.6,
			// 10.6) for index 2.
			PhysicCollider.LinearVelocity = (SrtDir * 15);
			PhysicCollider.IgnoreGravity = false;
			
		}
		public override void Update()
		{
			base.Update();
			
			i++;

			if (i % 4 == 0)
				new FlareSmokeEntity(Position);

			// At 0.0025 per frame, flares fade at half the rate of debris particles.
			Alpha_Req -= 0.0025f;
			PhysicCollider.LinearVelocity += Vector2.UnitY / 3;

			if (Alpha < 0)
				MarkForDisposal();

			DisplayColor = i % 2 == 0 ? Color.White : Color.Goldenrod;
			Scale = 2f;

			// Below 0.1 alpha the flare releases all three slots, not only its own.
			if (Alpha < 0.1f)
			{
				Clear();
			}
		}
		void Clear()
		{
			ChaseEntityBaseClass.Flare1 = null;
			ChaseEntityBaseClass.Flare2 = null;
			ChaseEntityBaseClass.Flare3 = null;
		}

		protected override void OnDisposed()
		{
			base.OnDisposed();
			Clear();
		}

		bool PhysicCollider_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
		{
			var other = fixtureB.Body.UserData;
			if (other is RaptorHomingMissiles  || other is ChaseEntityBaseClass)
			{
				PhysicsSimulation.RemoveBody(PhysicCollider);
				MarkForDisposal();
			}
			// Returning true keeps the contact enabled.
			return true;
		}

	}
}
