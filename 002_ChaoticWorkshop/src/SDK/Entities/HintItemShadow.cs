/*
 * Draws a half-transparent black copy of a stored item's icon at that item's position and
 * rotation, along with a short distortion burst, and marks itself for disposal once its life runs
 * out. Life only counts down during the opaque pass, and only when the item type is registered and
 * is not Item_None. Both the icon and the burst stay hidden until life drops below 2.5.
 */
using ChaoticWorkshop.SDK.Serialization;
using ChaoticWorkshop.SDK.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.SDK.Entities
{
    class HintItemShadow : vxEntity2D
    {
        private ItemStructRev2 itemStruct;
        private string ItemType { get { return itemStruct.ItemType; } }
        private Vector2 Position { get { return itemStruct.Position; } }
        private float Rotation { get { return itemStruct.Rotation; } }

        public bool IsAlive { get; private set; }

        private float explodeSize = 0;
        private float life = 3;
        private float reqExplodeSize = 1;

        public HintItemShadow(vxGameplayScene2D scene, ItemStructRev2 itemStruct) : base(scene, null)
        {
            this.itemStruct = itemStruct;
        }

        /// <summary>
        /// Life starts at 3, so the shadow only becomes visible after life has dropped by 0.5.
        /// </summary>
        private bool shouldShow { get { return life < 2.5f; } }

        public override void Draw(vxCamera camera, string renderpass)
        {
            if (renderpass == "OpaquePass")
            {
                if (ItemType != CoreItemType.Item_None.ToString() && vxEntityRegister.EntityDefinitions.ContainsKey(ItemType))
                {
                    // This is the only place life decreases, so a shadow whose type is Item_None
                    // or unregistered never counts down here.
                    life -= vxTime.ElapsedTime;
                    IsAlive = life > 0;
                    if (!IsAlive)
                        MarkForDisposal();

                    Rectangle source = vxEntityRegister.EntitySpriteSheetRegister[ItemType].IconSource;
                    // The alpha is 0.5 × min(life, 1): life 2 gives 0.5 and life 0.4 gives 0.2, so
                    // the icon fades over the last unit of life. The origin is half the icon size,
                    // so it rotates about its centre.
                    vxGraphics.SpriteBatch.Draw(vxEntityRegister.EntitySpriteSheetRegister[ItemType].SpriteSheet, Position, source,
                        Color.Black * 0.5f * (shouldShow ? Math.Min(life, 1) : 0), Rotation, source.Size.ToVector2() / 2, 1, SpriteEffects.None, 0);
                }
            }
        }

        public override void DrawDistoriton()
        {
            if (shouldShow && explodeSize < reqExplodeSize)
            {
                // Smooth eases explodeSize toward 1. The alpha is 1 − explodeSize/1, so the burst
                // fades as it grows, and it stops drawing once it reaches reqExplodeSize.
                explodeSize = vxMathHelper.Smooth(explodeSize, reqExplodeSize, 8f);
                vxGraphics.SpriteBatch.Draw(ChaoticUI.Textures.ExplsnDistortion, Position, null, new Color(255f, 255f, 255f, 1 * ((reqExplodeSize - explodeSize) / reqExplodeSize)),
                    0, ChaoticUI.Textures.ExplsnDistortion.Bounds.Size.ToVector2() / 2, explodeSize, SpriteEffect, 0);
            }
        }
    }
}
