/*
 * Registers a 128-pixel steel platform in the construction group. Its constructor creates a static
 * rectangular collider at the entity position, turns off bounce and marks the item as metal.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;


namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Steel Platform", ContentPackType.BaseGame, ItemTypeGroup.Construction, 1096, 1053, 128, 36)]
    public class Cnstrctn_Stlpltfrm_0_128 : BaseGameSandboxItem
    {
        public Cnstrctn_Stlpltfrm_0_128(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Cnstrctn_Stlpltfrm_0, position, false)
        {
            // The pixel sizes are converted to simulation units before the body is created, with
            // density 1.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(128), ConvertUnits.ToSimUnits(32), 1f, ConvertUnits.ToSimUnits(Position), null);
            // Zero restitution means objects landing on the platform do not bounce off it.
            PhysicCollider.Restitution = 0f;
            SetMaterialType(ItemMaterialType.Metal);
        }
    }
}
