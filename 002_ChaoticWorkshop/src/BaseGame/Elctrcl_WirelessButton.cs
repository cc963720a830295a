/*
 * Defines a switch that flips between on and off on each contact from a collidable item while the
 * simulation is running. Turning it on switches on every connected electrical item. Turning it off
 * switches off only the connected items of type Joints_ElectCnctn. Each flip plays a switch sound
 * at volume 0.25. When the simulation stops, the switch resets to off and turns off every
 * connected item.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Audio;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Particles;
using VerticesEngine.Utilities;
using FarseerPhysics;
using Vector2 = Microsoft.Xna.Framework.Vector2;

namespace ChaoticWorkshop.BaseGame
{
    public class Elctrcl_WirelessButton : BaseGameSandboxItem
    {
        public Elctrcl_WirelessButton(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, ItemTypes.Elctrcl_WallSwitch, position, false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(48), ConvertUnits.ToSimUnits(48), 1f, ConvertUnits.ToSimUnits(Position));
            HasOnTexture = true;
            PhysicCollider.Restitution = 0f;
            
            // The body starts as a sensor.
            SetInitialSensorState(true);
            
            PhysicCollider.OnCollision += Body_OnCollision;
        }

        bool Body_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {
                // Contacts from bodies with no sandbox entity, or from items that are not
                // collidable, are ignored.
                ChaoticBaseSandboxEntity entity2 = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);

                if (entity2 != null && entity2.IsCollidable)
                {
                    // Each contact that counts flips the state, so two contacts in a row bring it
                    // back to where it started.
                    IsOn = !IsOn;

                    foreach (ChaoticBaseSandboxEntity item in ConnectedElectricalItems)
                    {
                        if (IsOn) item.TurnOn();
                        else
                        {
                            // When switching off, connected items of any other type are left on.
                            if (item.ItemType == ItemTypes.Joints_ElectCnctn.ToString())
                                item.TurnOff();
                        }
                    }

                    vxAudioManager.PlaySound(this, IsOn ? GeneralSoundEffects.SwitchOn : GeneralSoundEffects.SwitchOff, 0.25f);

                }

            }
            return true;
        }
        protected override void OnSimulationStop()
        {
            // Setting IsOn to false first means the loop below always takes the TurnOff branch.
            IsOn = false;

            foreach (ChaoticBaseSandboxEntity item in ConnectedElectricalItems)
            {
                if (item != null)
                {
                    if (IsOn) item.TurnOn();
                    else item.TurnOff();
                }
            }
            base.OnSimulationStop();
        }
    }
}
