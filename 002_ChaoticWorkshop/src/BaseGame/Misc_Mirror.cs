/*
 * Mirror sandbox item: a 16 by 64 pixel rectangle body of density 1, converted to sim units and
 * placed at the item position. Its restitution of 0.25 gives objects only a weak bounce off it.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Mirror", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 1178, 328, 16, 66, EntityType.PlayerGame)]
    public class Misc_Mirror : BaseGameSandboxItem
    {
        public Misc_Mirror(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Misc_Domino, position, false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(16), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;
        }
    }
}
