/*
 * A small circular sensor body that serves as a pin for bridge beams to attach to.
 * Joints_BaseBridgeBeam places one at any beam end not dropped onto an existing item.
 */
using VerticesEngine;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Audio;
using VerticesEngine.Input;
using VerticesEngine.Utilities;
using ChaoticWorkshop.SDK;
using ItemTypes = ChaoticWorkshop.BaseGame.ItemTypes;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Truss Pin Joint", ContentPackType.BaseGame, ItemTypeGroup.Joints, 1222,46, 32, 32, true)]
    public class Joints_Bridge_PinJoint : BaseGameSandboxItem
    {
        public Joints_Bridge_PinJoint(vxGameplayScene2D level, Vector2 position) : base(level, ItemTypes.Ball_Baseball, position, true)
        {
            // Circle of radius 0.375 simulation units and density 1, at the item's position
            // converted to simulation units.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, 0.75f / 2, 1, ConvertUnits.ToSimUnits(Position));
            IsSensor = true;
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            // Sensor is set again after the base start handler, so the pin stays a sensor during
            // the run.
            this.IsSensor = true;
        }

        public override void PreDraw(string renderpass)
        {
            base.PreDraw(renderpass);
        }
    }
}
