/*
 * A small lens block: a 16 by 64 pixel static rectangle tinted powder blue. SteamPunk_Sci_Laser
 * checks for this exact type and sends a further ray through the block.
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
    public class Seampunk_Lens : BaseGameSandboxItem
    {

        public Seampunk_Lens(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Misc_Domino, position, false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(16), ConvertUnits.ToSimUnits(64), 1f, ConvertUnits.ToSimUnits(Position), null);

            PhysicCollider.Restitution = 0.25f;
            DisplayColor = Color.PowderBlue;
        }
    }
}
