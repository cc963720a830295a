/*
 * Defines an electrical magnet that, while switched on, pulls every metal item in the level toward
 * itself. When the simulation starts it gathers the metal items into a list. On every update while
 * the magnet is on, it pushes each gathered item toward the magnet with a force scaled by that
 * item's mass. Turning the magnet on also moves static gathered items 20 pixels toward it. When
 * the simulation stops, it resets those items' gravity, empties the list and turns off. The list
 * is filled only between the start and stop of a simulation.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using System.Collections.Generic;
using System;
using FarseerPhysics;

namespace ChaoticWorkshop.BaseGame
{

    [vxRegisterAsSandboxEntity("SuperElectro Magnet", ContentPackType.BaseGame, ItemTypeGroup.Electrical, 1133, 620, 96, 49)]
    public class Elctrcl_SuperElctroMagnet : ChaoticBaseElectricalItem
    {
        /// <summary>
        /// Metal items gathered at simulation start and emptied at simulation stop.
        /// </summary>
        List<vxEntity2D> entities = new List<vxEntity2D>();
        Vector2 Direction = Vector2.UnitY;

        public Elctrcl_SuperElctroMagnet(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, position)
        {
            // Physics stuff
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(96), ConvertUnits.ToSimUnits(32), 1f, ConvertUnits.ToSimUnits(Position));
            HasOnTexture = true;

            PhysicCollider.Restitution = 0f;

            IsElectricItem = true;
        }


        public override void Update()
        {
            base.Update();

            // The direction comes from the body's rotation: rotation 0 gives (0, -1) and rotation
            // π/2 gives (1, 0).
            Direction = new Vector2((float)Math.Sin(PhysicCollider.Rotation), (-1 * (float)Math.Cos(PhysicCollider.Rotation)));
            Direction.Normalize();

            if (IsOn)
            {
                for (int i = 0; i < entities.Count; i++)
                {
                    if (entities[i] != null)
                    {
                        // This vector points from the item to the magnet in simulation units and
                        // is scaled to length 1 on the next line.
                        Vector2 Dir = this.PhysicCollider.Position - entities[i].PhysicCollider.Position;
                        
                        Dir.Normalize();

                        // Scaling by the item's mass gives every item the same acceleration of
                        // about 250, whatever its mass. Items far away are pulled as hard as items
                        // close by.
                        entities[i].PhysicCollider.ApplyForce(250 * Dir * entities[i].PhysicCollider.Mass);
                    }
                }
            }
        }

        public override void TurnOn()
        {
            base.TurnOn();

            // j switches between 1 and -1 from one static item to the next, so their small
            // rotations alternate direction.
            int j = 1;
            foreach (var item in entities)
            {
                if (item != null)
                {
                    if (item.PhysicCollider != null)
                    {
                        if (item.PhysicCollider.IsStatic)
                        {
                            Vector2 Dir = item.Position - Position;
                            
                            Dir.Normalize();

                            // Dir points from the magnet to the item, so subtracting it moves the
                            // item 20 units toward the magnet. For example, an item at (100, 0)
                            // with the magnet at (0, 0) moves to (80, 0), and its rotation does
                            // not change because Dir.X × Dir.Y = 0.
                            item.Position -= Dir * 20f;
                            item.Rotation += (Dir.X * Dir.Y / 5f) * j;

                            j *= -1;
                        }
                    }
                }
            }
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();

            // Every sandbox item is treated as a ChaoticBaseSandboxEntity, and only items whose
            // material is Metal are kept.
            foreach (ChaoticBaseSandboxEntity entity in CurrentLevel.SandboxItems)
            {
                if (entity.ItemMaterial == ItemMaterialType.Metal)
                {
                    entities.Add(entity);
                }
            }
        }

        protected override void OnSimulationStop()
        {
            for (int k = 0; k < entities.Count; k++)
            {
                if (entities[k] != null && entities[k] is ChaoticBaseSandboxEntity)
                { 
                    ((ChaoticBaseSandboxEntity)entities[k]).ResetGravity();
                }
            }
            entities.Clear();

            // The magnet is turned off after the list is cleared and before the base stop logic
            // runs.
            TurnOff();

            base.OnSimulationStop();
        }
    }
}
