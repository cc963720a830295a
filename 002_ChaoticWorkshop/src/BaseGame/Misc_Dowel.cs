/*
 * A wooden plank attached to a SteamPunk_GearedDowel, taking its width from the gear. While the
 * level is being edited, it copies the gear's rotation and sits 64 pixels out along the gear's
 * rotated X axis. Outside editing, its position is left to its physics body.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine;
using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;

namespace ChaoticWorkshop.BaseGame
{
    public class Misc_Dowel : ChaoticBaseSandboxEntity
    {
        readonly SteamPunk_GearedDowel gear;

        public Misc_Dowel(SteamPunk_GearedDowel gear, ChaoticBaseLevelScene level, Vector2 position) : base(level, position, true)
        {
            this.gear = gear;
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(gear.PlankWidth), ConvertUnits.ToSimUnits(16), 1f, ConvertUnits.ToSimUnits(Position), null);
            PhysicCollider.Restitution = 0.25f;
            SetMaterialType(ItemMaterialType.Wood);
        }

        public override void Update()
        {
            if (SimulationStatus == SimulationStatus.Editing)
            {
                Rotation = gear.Rotation;
                // At rotation π/2, the offset (64, 0) becomes (0, 64) relative to the gear.
                Position = gear.Position + Vector2.Transform(Vector2.UnitX * 64, Matrix.CreateRotationZ(Rotation));
            }


            base.Update();
        }
    }
}
