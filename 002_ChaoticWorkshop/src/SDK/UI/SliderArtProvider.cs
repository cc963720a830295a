/*
 * Draws a slider as a black track bar with a square handle over it, recomputing both rectangles
 * from the control on each draw.
 */
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI.Controls;

using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.SDK.UI
{
    public class SliderArtProvider : vxSliderArtProvider
    {
        public SliderArtProvider() : base()
        {

        }

        public override void Draw(object guiItem)
        {
            var ctrl = (vxSlider)guiItem;
            // The handle is a square whose side is the control's Height, placed at SliderPosition.
            ctrl.Bounds = new Rectangle((int)ctrl.SliderPosition.X, (int)ctrl.SliderPosition.Y, ctrl.Height, ctrl.Height);
            // The track is centred on the control's height: with Height 20 and TotalHeight 4, its
            // top is Position.Y + 8.
            ctrl.MarkerRec = new Rectangle((int)ctrl.Position.X, (int)(ctrl.Position.Y + ctrl.Height / 2 - ctrl.TotalHeight / 2), ctrl.TotalWidth, ctrl.TotalHeight);
            vxGraphics.SpriteBatch.Draw(vxInternalAssets.Textures.Blank, ctrl.MarkerRec, Color.Black);
            vxGraphics.SpriteBatch.Draw(SliderTexture, ctrl.Bounds, ctrl.Theme.Background.Color);
        }
    }
}
