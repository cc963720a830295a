/*
 * Draws scroll bars with an orange and sky-blue theme. It first draws a half-transparent black
 * track as tall as the parent panel, then the themed bar over scrlBar.Bounds.GetBorder(-4).
 */
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;
using Microsoft.Xna.Framework;

namespace SpaceEscape.UI.ArtProvider
{
    public class ScrollBarArtProvider : vxScrollBarArtProvider
    {
        public ScrollBarArtProvider()
        {
            Theme = new vxGUIControlTheme(new vxColourTheme(Color.DarkOrange, Color.DeepSkyBlue));
        }
        public override void Draw(object guiItem)
        {
            var scrlBar = (vxScrollBar)guiItem;

            // The theme state is set from the scroll bar before the colours are read.
            Theme.SetState(scrlBar);
            // The track uses the bar's x and width but the parent panel's top and height.
            var parent = new Rectangle(scrlBar.Bounds.X, scrlBar.ParentPanel.Bounds.Y, scrlBar.Bounds.Width, scrlBar.ParentPanel.Height);
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, parent, new Rectangle(), Color.Black*0.5f);
            RenderUtil.DrawThemeBackground(vxGraphics.SpriteBatch, scrlBar.Bounds.GetBorder(-4),
                Theme.Background.Color, Opacity * Alpha, 4);
        }
    }
}
