/*
 * The beam an IonCannon fires. It is a row of beam particles plus a sensor edge running along the
 * cannon's rotation, three times as long as the distance to the cannon's target ship. Update fades
 * the blast once its 1.5-second timer falls below one second, and copies the alpha onto every
 * particle. CheckDispose disposes the blast when alpha goes negative, and disposal removes the
 * edge body from the simulation.
 */
using FarseerPhysics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Graphics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics;
using SpaceEscape.Particles;
using SpaceEscape.Graphics;

namespace SpaceEscape.Entities
{
	public class IonCannonBlast : BaseEntity
	{
		int Beamlength = 100;
		int BeamWidth = 512;
		float Cooldown = 1.5f;
		public float BeamRotation;

		public Rectangle beamBounds;

		public IonCannon owner;
		IonCannonBlastSpriteRenderer ionCannonBlastSpriteRenderer;
		List<IonCannonBeamParticle> BeamParticles = new List<IonCannonBeamParticle>();


		public IonCannonBlast(IonCannon cannon, Vector2 Position, float Rotation) : base(EntitiesKeys.Blank, Position)
		{
			this.Position = Position;
			this.Rotation = Rotation;
			Origin = Vector2.UnitX * 64 / 2;
			SpriteSourceRectangle = SpriteSheets.GetSpriteInfo(EntitiesKeys.IonCannonBeam).Bounds;

			// Rotating UnitX by Rotation minus a quarter turn gives the beam direction. A rotation
			// of zero therefore points along negative Y.
			Vector2 direction = Vector2.Transform(Vector2.UnitX, Matrix.CreateRotationZ((float)(Rotation - Math.PI / 2)));
			Beamlength = (int)(cannon.TargetShip.Position - this.Position).Length() * 3;
			owner = cannon;
			direction.Normalize();

			// Each particle is 64 to 256 units long, and p advances by the random size. Sizes 100
			// then 80 place particles at 99 and 179 units along the beam.
			for (int p = 0; p < Beamlength; p++)
			{
				int sz = (int)vxRandom.GetRandomValue(64, 64 * 4);
				p += sz - 1;
				Vector2 pos = direction * (p);
				var particle = (IonCannonBeamParticle)Level.ParticleSystem.SpawnParticle(ParticleTypes.IonCannonBeamParticle, this);
				particle.SetOrientation(Position + pos, Rotation, sz);
				BeamParticles.Add(particle);
			}
			
			BeamRotation = Rotation;
			// The bounds start at the beam origin and use BeamWidth and the beam length without
			// applying the rotation.
			beamBounds = new Rectangle((int)Position.X, (int)Position.Y, BeamWidth, Beamlength);
			Bounds = beamBounds;

			Vector2 dir = Vector2.Transform(Vector2.UnitX * Beamlength, Matrix.CreateRotationZ((float)(Rotation - Math.PI / 2)));
			PhysicCollider = BodyFactory.CreateEdge(Scene.PhysicsSimulation, ConvertUnits.ToSimUnits(Position), ConvertUnits.ToSimUnits(Position+dir));
			
			PhysicCollider.BodyType = BodyType.Dynamic;
			PhysicCollider.IsSensor = true;
			PhysicCollider.UserData = this;
			PhysicCollider.OnCollision += PhysicCollider_OnCollision; ;



		}

		public override void CheckDispose()
		{
			
			if (Alpha < 0)
				Dispose();
		}

		protected override void OnDisposed()
		{
			base.OnDisposed();
			PhysicsSimulation.RemoveBody(PhysicCollider);

		}


		bool PhysicCollider_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
		{
			var other = fixtureB.Body.UserData;
			
			return true;
		}

		protected override vxEntityRenderer CreateRenderer()
		{
			if (ionCannonBlastSpriteRenderer == null)
				ionCannonBlastSpriteRenderer = AddComponent<IonCannonBlastSpriteRenderer>();
			return ionCannonBlastSpriteRenderer;
		}
		
		public override void Update()
		{
			base.Update();

			float cd_max = 1;

			if (Cooldown < cd_max)
			{
				// Alpha_Req ramps from 1 to 0 over the last second of the timer, for example 0.4
				// with 0.4 seconds left. Before that it keeps its current value.
				Alpha_Req = (Cooldown / cd_max);
			}
			
			Alpha = vxMathHelper.Smooth(Alpha, Alpha_Req, AlphaChnageSteps);

			for(int i =0;i<BeamParticles.Count;i++)
				BeamParticles[i].Alpha = Alpha;

			// Counting down by vxTime.DeltaTime measures the timer in seconds rather than frames.
			Cooldown -= vxTime.DeltaTime;
		}

		/// <summary>
		/// Left empty, so nothing is drawn for the beam while it is off screen.
		/// </summary>
		public override void DrawOffScreen(vxCamera2D c)
		{

		}
	}
}
