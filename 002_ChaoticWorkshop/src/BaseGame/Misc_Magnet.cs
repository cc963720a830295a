/*
 * Defines a magnet that holds a sensor strip in front of its face and pushes every non-static item
 * inside it toward the magnet. Items that enter are recorded and stop feeling gravity, and items
 * that leave are dropped from the list and feel gravity again. Update applies a constant force
 * along the facing direction each frame. On simulation stop, every recorded entity has its gravity
 * reset and the list is emptied.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System.Xml.Linq;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
	[vxRegisterAsSandboxEntity("Magnet", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 718, 496, 48, 48, EntityType.Solid)]
	public class Misc_Magnet : BaseGameSandboxItem
	{
		/// <summary>
		/// Sensor rectangle, 32 wide and 128 tall, that decides which items are pulled.
		/// </summary>
		private Body detector;
		/// <summary>
		/// Distance in display units from the magnet's centre to the detector's centre, which is
		/// also half the detector's height.
		/// </summary>
		int detectorOffset = 64;
		/// <summary>
		/// Items currently inside the detector, each pushed every Update.
		/// </summary>
		List<vxEntity2D> entities = new List<vxEntity2D>();
		/// <summary>
		/// Unit vector the magnet faces, recomputed from its rotation in Update.
		/// </summary>
		Vector2 Direction = Vector2.UnitY;

		public Misc_Magnet(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Misc_Magnet, position)
		{
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(32), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0f;

			detector = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(32), ConvertUnits.ToSimUnits(detectorOffset * 2), 1, ConvertUnits.ToSimUnits(Position));
			detector.IsSensor = true;			
			detector.OnCollision += CharacterOnCollision;
			detector.OnSeparation += HandleOnSeparation;
			IsElectricItem = true;
		}

		private bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
		{			
			// Static bodies and contacts outside the running simulation are skipped, and the same
			// checks guard removal so list entries and gravity flags stay paired.
			if(IsFixtureValid(fixtureB) && CurrentLevel.SimulationStatus == SimulationStatus.Running && fixtureB.Body.BodyType != BodyType.Static)
			{
				entities.Add((ChaoticBaseSandboxEntity)fixtureB.Body.UserData);
				fixtureB.Body.IgnoreGravity = true;
			}
			return true;
		}

		private void HandleOnSeparation(Fixture fixtureA, Fixture fixtureB)
		{
			if (IsFixtureValid(fixtureB) && CurrentLevel.SimulationStatus == SimulationStatus.Running && fixtureB.Body.BodyType != BodyType.Static)
			{
				entities.Remove((ChaoticBaseSandboxEntity)fixtureB.Body.UserData);
				fixtureB.Body.IgnoreGravity = false;
			}
		}

		public override void Update()
		{
			base.Update();
			// At rotation 0 this is (0, -1). The detector then sits 64 units along +Y, and the
			// force of 1000 points along -Y, back toward the magnet.
			Direction = new Vector2((float)System.Math.Sin(PhysicCollider.Rotation), -1f * (float)System.Math.Cos(PhysicCollider.Rotation));
			Direction.Normalize();
			for(int i=0;i<entities.Count; i++)
			{
				if (entities[i] != null)
				{
					entities[i].PhysicCollider.ApplyForce(1000 * Direction);
				}
			}
			if (SimulationStatus == SimulationStatus.Running)
			{
				detector.Position = PhysicCollider.Position - ConvertUnits.ToSimUnits(Direction * detectorOffset);				
			}
			else
			{
				// Outside the running simulation the detector is moved twice the paper size away
				// from the magnet, so it picks up nothing while the level is edited.
				detector.Position = PhysicCollider.Position + ConvertUnits.ToSimUnits(CurrentLevel.SandBoxFile.PaperSize.ToVector2() * 2);
			}
			// The detector copies the magnet's rotation so the strip stays aligned with Direction.
			detector.Rotation = PhysicCollider.Rotation;

		}

		protected override void OnSimulationStop()
		{
			// Items still in the field when the simulation stops have their gravity restored
			// through ResetGravity, then the list is emptied for the next run.
			for (int i = 0; i < entities.Count; i++)
			{
				if (entities[i] != null && entities[i] is ChaoticBaseSandboxEntity)
				{
					((ChaoticBaseSandboxEntity)entities[i]).ResetGravity();
				}
			}
			entities.Clear();
			base.OnSimulationStop();
		}

	}
}
