using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine;
using Microsoft.Xna.Framework.Graphics;
using ChaoticWorkshop.SDK;
using VerticesEngine.Screens;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using FarseerPhysics;
using VerticesEngine.Audio;
using ChaoticWorkshop.SDK.Audio;

namespace ChaoticWorkshop.BaseGame
{
	/// <summary>
	/// Switch that, when hit, toggles all connected electrical object(s)
	/// </summary>
	[vxRegisterAsSandboxEntity("Lemon Switch",ContentPackType.BaseGame,
	  ItemTypeGroup.Electrical,488,436,97,66,
	  EntityType.Object)]
	public class Elctrcl_WallSwitch : BaseGameSandboxItem
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="Elctrcl_WallSwitch"/> class.
		/// </summary>
		/// <param name="level">Level.</param>
		/// <param name="position">Position.</param>
		public Elctrcl_WallSwitch(ChaoticBaseLevelScene level, Vector2 position)
			: base(level, ItemTypes.Elctrcl_WallSwitch,position, false)
		{
			// Create the physics body.
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
				ConvertUnits.ToSimUnits(48),
				ConvertUnits.ToSimUnits(48),
				1.0f,
				ConvertUnits.ToSimUnits(Position));

			HasOnTexture = true;
			PhysicCollider.Restitution = 0.0f;
			// Flag as a sensor, so it can be put over other physics objects.
			SetInitialSensorState(true);
			PhysicCollider.OnCollision += Body_OnCollision;
			IsElectricItem = true;
		}

		/// <summary>
		/// Toggling only happens while the simulation runs. Only solid, non-sensor
		/// sandbox entities count as hits, and true is always returned so the contact goes ahead.
		/// </summary>
		private bool Body_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
		{
			if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
			{


				ChaoticBaseSandboxEntity item = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);
				if (item != null)
				{
					if (item.IsCollidable && !item.IsSensor)
					{

						// One hit flips the state. Turning on reaches every connected item, but
						// turning off only reaches electrical-connection joints.
						IsOn = !IsOn;

						foreach (ChaoticBaseSandboxEntity connectedItem in ConnectedElectricalItems)
						{
							if (IsOn)
							{
								connectedItem.TurnOn();
							}
							else
							{
								if (connectedItem.ItemType == ItemTypes.Joints_ElectCnctn.ToString())
								{
									connectedItem.TurnOff();
								}
							}
						}

						// The sound follows the new state, at a quarter volume.
						vxAudioManager.PlaySound(
							this,
							IsOn ? GeneralSoundEffects.SwitchOn : GeneralSoundEffects.SwitchOff,
							0.25f);

					}
				}

			}
			return true;
		}

		/// <summary>
		/// Sets the switch to off, then turns every non-null connected item off, so each run starts
		/// from a known state.
		/// </summary>
		protected override void OnSimulationStop()
		{
			IsOn = false;
			foreach (ChaoticBaseSandboxEntity connectedItem in ConnectedElectricalItems)
			{
				if (connectedItem != null)
				{
					if (IsOn)
					{
						connectedItem.TurnOn();
					}
					else
					{
						connectedItem.TurnOff();
					}
				}
			}
			base.OnSimulationStop();
		}

		/// <summary>
		/// Drawing is done here in PreDraw through the base Draw. Draw is overridden empty so the
		/// switch is not drawn twice.
		/// </summary>
		public override void PreDraw(string renderpass)
		{
			// Call base method.
			base.PreDraw(renderpass);

			// Call draw.
			base.Draw(CurrentLevel.ActiveCamera, renderpass);
		}

		/// <summary>
		/// Draw with the specified camera and renderpass.
		/// </summary>
		/// <param name="camera">Camera.</param>
		/// <param name="renderpass">Renderpass.</param>
		public override void Draw(vxCamera camera, string renderpass)
		{
		}
	}
}
