/*
 * Registers the wider steel platform variant. Its constructor creates a 192 by 32 pixel static
 * rectangle with zero restitution and metal material, the same setup as the 128-pixel version
 * apart from width.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;


namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Steel Platform", ContentPackType.BaseGame, ItemTypeGroup.Construction, 1224, 1053, 196, 36)]
    public class Cnstrctn_Stlpltfrm_0_192 : BaseGameSandboxItem
    {
        public Cnstrctn_Stlpltfrm_0_192(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Cnstrctn_Stlpltfrm_0, position, false)
        {
            // Pixel sizes are converted to simulation units, and the body is placed at the
            // entity's position.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(192), ConvertUnits.ToSimUnits(32), 1f, ConvertUnits.ToSimUnits(Position), null);
            PhysicCollider.Restitution = 0f;
            SetMaterialType(ItemMaterialType.Metal);


        }
    }
}
