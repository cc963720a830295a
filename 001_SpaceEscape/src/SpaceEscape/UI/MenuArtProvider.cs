/*
 * Lays out and draws the title of a menu screen. Draw measures the entries, sets the title
 * position and entry positions, and then draws a padded title box with a shadowed, centred title.
 * The title is centred horizontally at a fixed scaled height. Entry layout is handed to the base
 * class after this class sets a start position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;

namespace SpaceEscape.UI
{
    public class MenuArtProvider : vxMenuScreenArtProvider
    {
        public MenuArtProvider()
        {
            TextJustification = vxEnumTextHorizontalJustification.Center;

            TitleSpriteSheetRegion = new Rectangle(312, 0, 458, 122);
            IsTitleTextShadowVisible = true;
            TitleShadowAlpha = .75f;

            Margin = new Vector4(0, 32, 0, 0);
            // TitlePadding is the space on each side of the title text inside its background box.
            TitlePadding = new Vector2(64, 36) * vxLayout.ScaleAvg;
            TitleShadowPadding = new Vector2(4) * vxLayout.Scale;
        }

        protected override void UpdateMenuEntryLocations(vxMenuBaseScreen MenuScreen)
        {
            // Every layout pass resets the start to the screen centre, 450 px down, scaled, before
            // the base class places the entries.
            MenuStartPosition = new Vector2(vxGraphics.GraphicsDevice.Viewport.Width / 2, 450 * vxLayout.ScaleAvg);
            base.UpdateMenuEntryLocations(MenuScreen);
        }

        public override void SetTitlePosition(vxMenuBaseScreen MenuScreen)
        {
            TitlePosition = new Vector2(vxGraphics.GraphicsDevice.Viewport.Width / 2, 120 * vxLayout.ScaleAvg);
        }

        public override SpriteFont GetFont()
        {
            return vxGUITheme.Fonts.Size20;
        }

        public override void Draw(object guiItem)
        {
            vxMenuBaseScreen menuScreen = (vxMenuBaseScreen)guiItem;

            int height = 0;

            // Each entry adds its height plus the top margin (32). For example, four 40 px entries
            // give 288.
            foreach (var entry in menuScreen.MenuEntries)
            {
                height += entry.Height + (int)Margin.Y;
            }

            // The Y position is the smaller of the title region's bottom plus 150 (272) and the
            // viewport height minus the entries' total height. The layout call below sets
            // MenuStartPosition again.
            MenuStartPosition = new Vector2(vxGraphics.GraphicsDevice.Viewport.Width / 2,
                Math.Min(TitleSpriteSheetRegion.Bottom + 150,
                vxGraphics.GraphicsDevice.Viewport.Height - height));

            // Measured at ScaleAvg, the same scale the title is drawn at, so the box and the text
            // line up.
            var size = Font.MeasureString(menuScreen.MenuTitle) * vxLayout.ScaleAvg;

            SetTitlePosition(menuScreen);

            UpdateMenuEntryLocations(menuScreen);

            var spr = vxGraphics.SpriteBatch;

            // The box is centred on TitlePosition and extends TitlePadding beyond the text on
            // every side.
            TitleBoundingRectangle = new Rectangle((int)(TitlePosition.X - TitlePadding.X - size.X / 2), (int)(TitlePosition.Y - TitlePadding.Y - size.Y / 2),
                                              (int)(size.X + TitlePadding.X * 2), (int)(size.Y + TitlePadding.Y * 2));

            // No background is drawn for an empty title.
            if (IsTitleBackgroundVisible && menuScreen.MenuTitle != "")
            {
                RenderUtil.DrawThemeBackground(vxGraphics.SpriteBatch, TitleBoundingRectangle,
                    Color.DeepSkyBlue, menuScreen.TransitionAlpha, 8);
            }

            float titleScale = 1;

            if (IsTitleTextShadowVisible)
            {
                // Drawing at TitlePosition minus half the size with a zero origin centres the
                // text. The shadow is offset by TitleShadowPadding.
                spr.DrawString(Font,
                    menuScreen.MenuTitle, TitlePosition - size/2 + TitleShadowPadding, Color.Black * menuScreen.TransitionAlpha * TitleShadowAlpha, 0,
                    Vector2.Zero, titleScale * vxLayout.ScaleAvg, 0, 0);
            }

            spr.DrawString(Font,
                menuScreen.MenuTitle, TitlePosition - size/2, Color.White * menuScreen.TransitionAlpha, 0,
                Vector2.Zero, titleScale * vxLayout.ScaleAvg, 0, 0);
        }
    }
}
