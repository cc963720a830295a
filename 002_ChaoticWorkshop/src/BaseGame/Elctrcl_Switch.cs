/*
 * Defines an electric switch whose state is set by whatever lands on it during the simulation. A
 * body contacting it from above turns it on, and any other qualifying contact turns it off. Each
 * change is pushed to the connected electrical items and marked by a switch sound. Stopping the
 * simulation sets it off and turns every connected item off. Drawing happens in PreDraw, and Draw
 * is left empty.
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
	[vxRegisterAsSandboxEntity("Electric Switch", ContentPackType.BaseGame, ItemTypeGroup.Electrical, 689, 236, 96, 66, EntityType.Solid)]
	public class Elctrcl_Switch : BaseGameSandboxItem
	{		
		public Elctrcl_Switch(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Elctrcl_Switch, position)
		{
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(72), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position));
			HasOnTexture = true;
            PhysicCollider.Restitution = 0f;
            SetInitialSensorState(true);
            PhysicCollider.OnCollision += Body_OnCollision;
			IsElectricItem = true;
		}

		private bool Body_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
		{
			// Contacts while editing are ignored, and only normal, collidable, non-sensor entities
			// can flip the switch.
			if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
			{
				ChaoticBaseSandboxEntity item = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);
				if(item != null && item.ItemPhysicalState == ItemPhysicalState.Normal && item.IsCollidable && !item.IsSensor)
				{
					// A smaller Y than the switch's centre counts as above: a body at Y 2 hitting
					// a switch at Y 3 turns it on.
					if(fixtureB.Body.Position.Y < PhysicCollider.Position.Y)
					{
						IsOn = true;
					}
					else
					{
						IsOn = false;
					}
					foreach (var subItem in ConnectedElectricalItems)
					{
						if (subItem != null)
						{
							// Turning on reaches every connected item, but turning off only
							// reaches electrical connection joints, so other connected items stay
							// on until the simulation stops.
							if (IsOn)
							{
								subItem.TurnOn();
							}						
							else if(subItem.ItemType == ItemTypes.Joints_ElectCnctn.ToString())
							{
								subItem.TurnOff();
							}
						}
					}
					vxAudioManager.PlaySound(this, IsOn ? GeneralSoundEffects.SwitchOn : GeneralSoundEffects.SwitchOff, .25f);
				}
			}
			// Returning true keeps the contact active, so items still rest on the switch.
			return true;
		}

		protected override void OnSimulationStop()
		{
			IsOn = false;
			foreach (var subItem in ConnectedElectricalItems)
			{
				if (subItem != null)
				{
					if (IsOn)
					{
						subItem.TurnOn();
					}
					else
					{
						subItem.TurnOff();
					}
				}
			}
			base.OnSimulationStop();
		}

		public override void PreDraw(string renderpass)
		{
			base.PreDraw(renderpass);
			// The base drawing runs here with the level's active camera, not in Draw.
			base.Draw(CurrentLevel.ActiveCamera, renderpass);
		}

		public override void Draw(vxCamera camera, string renderpass)
		{

		}

	}
}
