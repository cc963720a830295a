/*
 * Implements a static 64 by 32 pixel button that toggles its on state whenever something touches
 * it during a run, and passes the new state to every connected electrical item. Stopping the
 * simulation sets the button back to off but leaves connected items as they are.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;

using VerticesEngine.Graphics;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Common;
using VerticesEngine.Utilities;
using FarseerPhysics.Factories;
using FarseerPhysics.Common.Decomposition;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.UI;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
 
namespace ChaoticWorkshop.BaseGame
{
    public class Elctrcl_PushButton : BaseGameSandboxItem
    {
        public Elctrcl_PushButton(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Elctrcl_PushButton, position, false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(32), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.Restitution = 0;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.OnCollision += Body_OnCollision;

            IsOn = false;
        }



        /// <summary>
        /// Each new contact flips the state once, so a second touch turns the connected items off
        /// again. Outside a run, contacts change nothing.
        /// </summary>
        bool Body_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {
                IsOn = !IsOn;

                foreach (var item in ConnectedElectricalItems)
                {
                    
                    if (IsOn)
                        item.TurnOn();
                    else 
                        item.TurnOff();
                }

            }

          
            
            return true;
            
           
        }

        /// <summary>
        /// Resets to off so every run starts from the same button state.
        /// </summary>
        protected override void OnSimulationStop()
        {
            IsOn = false;
            base.OnSimulationStop();
        }
    }
}
