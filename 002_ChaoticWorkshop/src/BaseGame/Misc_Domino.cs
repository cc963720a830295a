/*
 * Makes a domino as a tall, narrow 16 by 64 pixel rectangle body with a restitution of 0.25. Its
 * last base argument is true, as for the rubber duck, while the other items in this folder pass
 * false.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Factories;
using VerticesEngine;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntityAttribute("Domino", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 448, 252, 16, 66)]
    public class Misc_Domino : BaseGameSandboxItem
    {
        public Misc_Domino(ChaoticBaseLevelScene level, Microsoft.Xna.Framework.Vector2 position) : base(level, ItemTypes.Misc_Domino, position, true)
        {
            PhysicCollider = BodyFactory.CreateRectangle(
                        PhysicsSimulation,
                        ConvertUnits.ToSimUnits(16),
                        ConvertUnits.ToSimUnits(64),
                        1f,
                        ConvertUnits.ToSimUnits(Position),
                        null);
            PhysicCollider.Restitution = 0.25f;
        }
    }
}
