/*
 * Draws a themed panel as stacked sprites from the GUI theme's sprite sheet: a black layer, the
 * body colour, brightened highlights and finally the body over the exact rectangle, each
 * multiplied by Alpha. The two shorter overloads fill in the engine's shared SpriteBatch and the
 * sheet's blank region, then forward to the full version. The caller's SpriteBatch must already be
 * between Begin and End.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI.Themes;

namespace SpaceEscape
{
    public static class RenderUtil
    {

        /// <summary>
        /// bckgrnd sets how far the layers extend via GetBorder and defaults to 8.
        /// </summary>
        public static void DrawThemeBackground(Rectangle IdealRect, Color formCol, float Alpha, int bckgrnd = 8)
        {
            DrawThemeBackground(vxGraphics.SpriteBatch, IdealRect, vxGUITheme.SpriteSheetLoc.BlankLoc, formCol, Alpha, bckgrnd);
        }
        public static void DrawThemeBackground(SpriteBatch SpriteBatch, Rectangle IdealRect, Color formCol, float Alpha, int bckgrnd = 8)
        {
            DrawThemeBackground(SpriteBatch, IdealRect, vxGUITheme.SpriteSheetLoc.BlankLoc, formCol, Alpha, bckgrnd);
        }
        /// <summary>
        /// Each layer is drawn twice, once offset horizontally and once vertically through
        /// GetBorder. With bckgrnd 8, the black pair uses (4,12) and (12,4), the body (0,8) and
        /// (8,0), and the highlights (-4,4) and (4,-4).
        /// </summary>
        public static void DrawThemeBackground(SpriteBatch SpriteBatch, Rectangle IdealRect, Rectangle SpriteSheetRegion, Color formCol, float Alpha, int bckgrnd = 8)
        {
            //Black
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, IdealRect.GetBorder(new Point(4, bckgrnd*3/2)), SpriteSheetRegion, Color.Black * Alpha);
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, IdealRect.GetBorder(new Point(bckgrnd*3/2, 4)), SpriteSheetRegion, Color.Black * Alpha);
            //Body
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, IdealRect.GetBorder(new Point(0, bckgrnd)), SpriteSheetRegion, formCol * Alpha);
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, IdealRect.GetBorder(new Point(bckgrnd, 0)), SpriteSheetRegion, formCol * Alpha);
            //Highlights
            float br = 1.5f;
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, IdealRect.GetBorder(new Point(-4, bckgrnd/2)), SpriteSheetRegion, formCol*br * Alpha);
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, IdealRect.GetBorder(new Point(bckgrnd/2, -4)), SpriteSheetRegion, formCol*br * Alpha);
            // Drawn last so the plain body colour covers the exact target rectangle on top of the
            // other layers.
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, IdealRect, SpriteSheetRegion, formCol * Alpha);
        }
    }
}
