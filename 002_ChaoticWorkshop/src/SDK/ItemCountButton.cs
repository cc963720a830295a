/*
 * A square counter pinned to the bottom-left of the viewport that shows how many sandbox items the
 * level holds. Outside editing mode, Draw refreshes ItemCount from level.SandboxItems every frame.
 * While editing, it shows whatever value ItemCount was last given.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK
{
    public class ItemCountButton : vxGUIControlBaseClass
    {
        public int ItemCount;

        private int Size = 84;
        ChaoticBaseLevelScene level;

        public ItemCountButton(ChaoticBaseLevelScene level) : base(level.Engine)
        {
            this.level = level;
            // The base size of 84 is scaled once here, and ResetLayout uses the scaled value.
            Size = vxLayout.GetScaledSize(Size);
            Width = Size;
            Height = Size;
            Padding = new Vector2(5) * vxLayout.Scale;
            ResetLayout();
        }

        public override void ResetLayout()
        {
            base.ResetLayout();
            // The counter sits one padding in from the left edge and one padding above the
            // viewport's bottom edge.
            Position = new Vector2(Padding.X, Viewport.Height - Size - Padding.Y);
        }

        public override void Draw()
        {
            // The shadow is the same blank button drawn at 50% black into Bounds.GetOffset(4),
            // before the white face is drawn on top.
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, Bounds.GetOffset(4), UI.ChaoticUI.UITextureLocs.ButtonBlank, Color.Black * 0.5f);
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, Bounds, UI.ChaoticUI.UITextureLocs.ButtonBlank, Color.White);

            if (level.SimulationStatus != SimulationStatus.Editing)
            {
                ItemCount = level.SandboxItems.Count;

            }
            string deposit = ItemCount.ToString();
            _ = vxGUITheme.Fonts.Font.MeasureString(deposit);
            // The count is centred on the middle of the square and drawn at the average layout
            // scale.
            Vector2 call = Position + new Vector2(Size / 2);
            vxGraphics.SpriteBatch.DrawString(vxGUITheme.Fonts.Font, deposit, call, Color.Black, vxLayout.ScaleAvg, vxHorizontalJustification.Center, vxVerticalJustification.Center);
        }
    }
}
