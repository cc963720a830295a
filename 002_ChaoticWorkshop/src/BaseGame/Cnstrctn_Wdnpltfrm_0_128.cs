/*
 * Registers the long wooden platform as a sandbox item and passes its item type and a length of
 * 128, matching the registered width, to the shared wooden platform base.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntityAttribute("Long Wooden Platform", ContentPackType.BaseGame, ItemTypeGroup.Construction, 483, 144, 128, 36)]
    public class Cnstrctn_Wdnpltfrm_0_128 : Cnstrctn_Wdnpltfrm_0_Base
    {
        public Cnstrctn_Wdnpltfrm_0_128(ChaoticBaseLevelScene level, Microsoft.Xna.Framework.Vector2 position) : base(level, ItemTypes.Cnstrctn_Wdnpltfrm_0_128, position, 128)
        {
        }
    }
}
