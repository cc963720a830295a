/*
 * Draws an entity icon for an item type inside a fixed rectangle, framed by a black border. Draw
 * replaces the base image drawing entirely, so the null texture passed to the base is not drawn
 * here.
 */
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.UI.Controls;

namespace ChaoticWorkshop.SDK.UI.Controls
{
    public class ItemImage : vxImage
    {
        string ItemType;

        public ItemImage(vxEngine Engine, string ItemType, Vector2 Position, int Width, int Height) 
            : this(Engine, ItemType, new Rectangle((int)Position.X, (int)Position.Y, Width, Height)) { }

        public ItemImage(vxEngine Engine, string ItemType, Rectangle Rectangle) : base(Engine, null, Rectangle) 
        {
            this.ItemType = ItemType;
        }

        public override void Draw()
        {
            // The border rectangle from Bounds.GetBorder(2) is filled black first, so the icon
            // drawn next sits on top of it.
            SpriteBatch.Draw(DefaultTexture, Bounds.GetBorder(2), Color.Black);
            ChaoticBaseSandboxEntity.DrawIcon(Engine, ItemType, Bounds, true, 1f, true);
        }
    }
}
