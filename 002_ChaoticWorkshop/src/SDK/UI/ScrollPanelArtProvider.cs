/*
 * Gives scroll panels a blueprint look. It draws a blue, white and blue frame around the scissor
 * area. It also draws a crumpled-paper sheet, tinted blueprint blue, that moves with the scrolled
 * content before the base provider draws the panel's items.
 */
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.MessageBoxs;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

using static ChaoticWorkshop.SDK.UI.ChaoticUI;

namespace ChaoticWorkshop.SDK.UI
{
    public class ScrollPanelArtProvider : vxScrollPanelArtProvider
    {
        public ScrollPanelArtProvider()
        {
            BackgroundImage = Textures.CrumpledPaper;
            Theme.Background = new vxColourTheme(Colors.BlueprintBlue);
        }

        public override void DrawPanelBackground(vxScrollPanel panel)
        {
            // Three nested fills are drawn largest first, each covering the middle of the one
            // before, which leaves a 2-pixel white line between blue bands.
            vxGraphics.SpriteBatch.Draw(DefaultTexture, ScissorRectangle.GetBorder(6), Colors.BlueprintBlue);
            vxGraphics.SpriteBatch.Draw(DefaultTexture, ScissorRectangle.GetBorder(4), Color.White);
            vxGraphics.SpriteBatch.Draw(DefaultTexture, ScissorRectangle.GetBorder(2), Colors.BlueprintBlue);
        }

        public override void DrawPanelInternals(vxScrollPanel panel)
        {
            // The sheet starts above the panel by the scroll travel and is as tall as the whole
            // scroll length, so with travel 120 its top is at Position.Y - 120.
            var pos = panel.Position - new Vector2(0, panel.ScrollBar.TravelPosition);
            var size = new Point(panel.Width, panel.ScrollBar.ScrollLength);
            var internalsRec = new Rectangle(pos.ToPoint(), size);
            vxGraphics.SpriteBatch.Draw(Textures.CrumpledPaper, internalsRec, Colors.BlueprintBlue);
            // This is set on every draw, just before base drawing, so it overrides whatever
            // background colour the scroll bar's theme held.
            panel.ScrollBar.ArtProvider.Theme.Background.NormalColour = Color.White;
            base.DrawPanelInternals(panel);
        }
    }
}
