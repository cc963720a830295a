/*
 * A debris particle launched opposite a given direction. It falls with an extra downward push each
 * frame, trails smoke every fourth frame and flickers between white and goldenrod as it fades out.
 */
using FarseerPhysics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Particles;
using VerticesEngine.Utilities;
using SpaceEscape.Particles;

namespace SpaceEscape.Entities
{
	[vxRegisterAsParticleSystem("Debris Particle", 25)]
	public class DebrisParticle : PZBBaseParticle
	{
		public Vector2 dir;
		public float Speed;
		int i = 0;
		public DebrisParticle(vxGameplayScene2D scene2D, Vector2 position, int index) : base(EntitiesKeys.Blank, index)
		{
			PhysicCollider = BodyFactory.CreateCircle(Scene.PhysicsSimulation, 3f, 1f, ConvertUnits.ToSimUnits(Position));
			PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Dynamic;
			PhysicCollider.IsSensor = true;
			PhysicCollider.UserData = this;
		}
		
		public override void OnFirstUpdate()
		{
			base.OnFirstUpdate();
			// Velocity is set on the first update, not at spawn, so it uses whatever dir and Speed
			// hold at that moment. The result is negated and scaled by the local player's speed
			// factor.
			PhysicCollider.LinearVelocity = -1* Speed * Level.LocalPlayerShip.SpeedFactor * dir;
			PhysicCollider.IgnoreGravity = false;
		}
		public override vxIParticle OnParticleSpawned(vxGameObject emitter)
		{
			Alpha_Req = 1.5f;
			Position = emitter.Position;
			return base.OnParticleSpawned(emitter);
		}

		/// <summary>
		/// Stores the direction and speed arguments and derives the scale from the speed.
		/// </summary>
		public void InitialiseDebris(Vector2 direction, float speed)
		{
			dir = direction;
			Speed = speed;
			// Scale is twice the speed, so a speed of 1.5 draws at scale 3.
			Scale = Speed * 2;
		}

		public override void Update()
		{
			base.Update();

			i++;

			if (i % 4 == 0)
				new FlareSmokeEntity(Position);

			// Starting from 1.5 and dropping 0.005 per frame, the requested alpha reaches zero
			// after 300 frames. Disposal waits until the drawn Alpha drops below zero.
			Alpha_Req -= 0.005f;
			PhysicCollider.LinearVelocity += Vector2.UnitY/3;

			if (Alpha < 0)
				MarkForDisposal();

			DisplayColor = i % 2 == 0 ? Color.White : Color.Goldenrod;
		}
	}
}
