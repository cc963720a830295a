/*
 * Implements a powered magnet that pulls nearby metal items toward itself. A 128 pixel square
 * sensor body, the detector, follows the magnet while it is on during a run and is parked far
 * outside the paper otherwise. The detector's collision and separation callbacks add metal items
 * to a shared list and remove them, switching each item's gravity off and back on. While the
 * magnet is on, each Update applies a fixed force toward the magnet's centre on every listed item.
 * Simulation stop restores gravity, clears the list and parks the detector again.
 */
using System;
using System.Collections.Generic;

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
    [vxRegisterAsSandboxEntity(
    SandboxName = "Electro Magnet",
    ContentPack = ContentPackType.BaseGame,
    GroupName = ItemTypeGroup.Electrical,
    Rect_X = 482,
    Rect_Y = 367,
    Rect_Width = 108,
    Rect_Height = 34
)]
    public class Elctrcl_ElctroMagnet : ChaoticBaseElectricalItem
    {
        private Body detector;
        /// <summary>
        /// Half the detector's side length in pixels: the square is 128 by 128 and reaches 64
        /// pixels from the magnet's centre in each direction.
        /// </summary>
        private int detectorOffset = 64;

        /// <summary>
        /// Metal items currently inside the detector. Only the collision callbacks add or remove
        /// entries, and simulation stop clears the list.
        /// </summary>
        List<vxEntity2D> entities = new List<vxEntity2D>();


        Vector2 Direction = Vector2.UnitY;

        public Elctrcl_ElctroMagnet(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, position)
        {

            // The magnet body is 96 by 32 pixels with no bounce.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(96), ConvertUnits.ToSimUnits(32), 1, ConvertUnits.ToSimUnits(Position));
            detector = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(detectorOffset * 2), ConvertUnits.ToSimUnits(detectorOffset * 2), 1, ConvertUnits.ToSimUnits(Position));
            detector.IsSensor = true;
            HasOnTexture = true;
            PhysicCollider.Restitution = 0f;

            detector.OnCollision += CharacterOnCollision;
            detector.OnSeparation += HandleOnSeparation;
            IsElectricItem = true;
        }

        /// <summary>
        /// Acts only during a run, and only on non-static bodies whose owner passes IsFixtureValid
        /// and is metal. Such an item is listed and stops feeling gravity. Returning true lets the
        /// contact proceed.
        /// </summary>
        bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running && fixtureB.Body.BodyType != BodyType.Static)
            {
                if (IsFixtureValid(fixtureB) && ((ChaoticBaseSandboxEntity)fixtureB.Body.UserData).ItemMaterial == ItemMaterialType.Metal)
                {
                    entities.Add(((vxEntity2D)fixtureB.Body.UserData));
                    fixtureB.Body.IgnoreGravity = true;
                }
            }
          
            return true;
        }

        /// <summary>
        /// Mirrors the collision check: a qualifying item leaves the list and gets its gravity
        /// back.
        /// </summary>
        private void HandleOnSeparation(Fixture fixtureA, Fixture fixtureB)
        {
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running && fixtureB.Body.BodyType != BodyType.Static)
            {
                if (IsFixtureValid(fixtureB) && ((ChaoticBaseSandboxEntity)fixtureB.Body.UserData).ItemMaterial == ItemMaterialType.Metal)
                {
                    entities.Remove(((vxEntity2D)fixtureB.Body.UserData));
                    fixtureB.Body.IgnoreGravity = false;
                }
            }
        }

        /// <summary>
        /// Moves the detector onto the magnet at once instead of waiting for the next Update.
        /// </summary>
        public override void TurnOn()
        {
            base.TurnOn();

            detector.Position = PhysicCollider.Position;


        }

        /// <summary>
        /// Parks the detector at twice the paper size away, converted to simulation units, so it
        /// touches nothing. Gravity is returned to every listed item, but the list itself is kept.
        /// </summary>
        public override void TurnOff()
        {
            base.TurnOff();
            detector.Position = PhysicCollider.Position + ConvertUnits.ToSimUnits(CurrentLevel.SandBoxFile.PaperSize.ToVector2() * 2f);
            detector.Rotation = PhysicCollider.Rotation;

            foreach (vxEntity2D entity in entities)
            {
                entity.PhysicCollider.IgnoreGravity = false;
            }
        }



        public override void Update()
        {
            base.Update();

            // Builds a unit vector from the rotation: at 0 it is (0, -1), and at π/2 it is (1, 0)
            // up to rounding. The vector is already unit length, so Normalize only trims rounding
            // error.
            Direction = new Vector2((float)Math.Sin(PhysicCollider.Rotation), -1 * (float)Math.Cos(PhysicCollider.Rotation));
            Direction.Normalize();

             
            if (IsOn)
            {
                // Each non-null listed item gets a force of 1000 (20 × 50) along the unit vector
                // from the item to the magnet, with the same strength anywhere inside the
                // detector.
                for (int i = 0; i < entities.Count; i++)
                {
                    if (entities[i] != null)
                    {
                        Vector2 dir = PhysicCollider.Position - entities[i].PhysicCollider.Position;
                        dir.Normalize();
                        entities[i].PhysicCollider.ApplyForce(20f * 50 * dir);
                    }
                }
            }

            // The detector follows the magnet's position and rotation only when the simulation is
            // running and the magnet is on. In any other state it is parked off the paper, which
            // stops new items from being listed.
            if ((SimulationStatus == SimulationStatus.Running && IsOn))
            {
                detector.Position = PhysicCollider.Position;
                detector.Rotation = PhysicCollider.Rotation;
            }
            else
            {
                detector.Position = PhysicCollider.Position + ConvertUnits.ToSimUnits(CurrentLevel.SandBoxFile.PaperSize.ToVector2() * 2f);
                detector.Rotation = PhysicCollider.Rotation;
            }
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
        }

        /// <summary>
        /// Gravity is restored through ResetGravity for entries that are sandbox entities. The list
        /// is cleared before TurnOff, so TurnOff's own gravity loop runs over an empty list.
        /// </summary>
        protected override void OnSimulationStop()
        {
            for (int i = 0; i < entities.Count; i++)
            {
                if (entities[i] != null && entities[i] is ChaoticBaseSandboxEntity)
                {
                    ((ChaoticBaseSandboxEntity)entities[i]).ResetGravity();
                }
            }

            entities.Clear();
            TurnOff();

            detector.Position = PhysicCollider.Position + ConvertUnits.ToSimUnits(CurrentLevel.SandBoxFile.PaperSize.ToVector2() * 2f);
            detector.Rotation = PhysicCollider.Rotation;
            base.OnSimulationStop();
        }

    }
}
