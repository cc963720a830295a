/*
 * Draws each menu entry as a text-sized themed box with a double drop shadow, a small square that
 * bobs at its top-left corner, and a construction icon on the Multiplayer entry. Draw sets the
 * entry's Bounds from its text before drawing anything, so the entry's size always follows its
 * text. One counter on the provider drives the bobbing for every entry it draws.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;
using static VerticesEngine.UI.Themes.vxMenuItemArtProvider;
using static VerticesEngine.UI.Controls.vxButtonControl;

namespace SpaceEscape.UI
{
    public class MenuItemArtProvider : vxMenuItemArtProvider
    {
        /// <summary>
        /// Animation phase; it grows on every Draw call, so drawing several entries per frame
        /// advances it once per entry.
        /// </summary>
        float cnt;

        public override SpriteFont GetFont()
        {
            return vxGUITheme.Fonts.Size16;
        }

        /// <summary>
        /// The constructor replaces this with the bounds looked up for the construction sprite.
        /// </summary>
        Rectangle cnstnRec = new Rectangle(90,0,32,32); 

        public MenuItemArtProvider()
        {
            Theme = new vxGUIControlTheme(new vxColourTheme(Color.DarkOrange, Color.DeepSkyBlue),
                                          new vxColourTheme(Color.White));

            Padding = new Vector2(15, 15) * vxLayout.Scale;

            SpriteSheetRegion = new Rectangle(24, 0, 18 * 12, 24 * 3);

            cnstnRec = SpriteSheets.GetSpriteInfo(UIKeys.Construction).Bounds;
        }

        public override void Draw(object guiItem)
        {
            vxMenuEntry menuEntry = (vxMenuEntry)guiItem;

            Theme.SetState(menuEntry);
            Padding = new Vector2(30, 15) * vxLayout.Scale;

            int DoubleShadowPad = 8;

            // The box is the text size times the layout scale plus padding on both sides. For
            // example, text measuring 100×20 at scale 1 with padding (30, 15) gives 160×50.
            menuEntry.Bounds = new Rectangle((int)menuEntry.Position.X, (int)menuEntry.Position.Y, (int)(Font.MeasureString(menuEntry.Text).X * vxLayout.Scale.X + 2 * Padding.X),
                                             (int)(Font.MeasureString(menuEntry.Text).Y * vxLayout.Scale.Y + 2 * Padding.Y));

            // The two half-transparent black copies use GetBorder with (4, 12) and (12, 4), since
            // 8*3/2 is 12, which makes the double shadow.
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, menuEntry.Bounds.GetBorder(new Point(4, DoubleShadowPad * 3 / 2)), SpriteSheetRegion, Color.Black * .5f * menuEntry.Opacity);
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, menuEntry.Bounds.GetBorder(new Point(DoubleShadowPad * 3 / 2, 4)), SpriteSheetRegion, Color.Black * .5f * menuEntry.Opacity);

            // Opacity is updated after the shadows, so the shadows above use the value from the
            // previous draw.
            menuEntry.Opacity = menuEntry.ParentScreen.TransitionAlpha;

            if (menuEntry.Texture == null)
            {
                menuEntry.Texture = DefaultTexture;
            }

            RenderUtil.DrawThemeBackground(SpriteBatch, menuEntry.Bounds, Theme.Background.Color, menuEntry.Opacity, 8);

            vxGraphics.SpriteBatch.DrawString(Font, menuEntry.Text, menuEntry.Bounds.Center.ToVector2(),
                                              Theme.Text.Color * menuEntry.Opacity, 0, Font.MeasureString(menuEntry.Text) / 2, vxLayout.ScaleAvg, 0, 1);

            // The counter adds 0.0334 per call, which drives the sine below.
            cnt += 0.0334f;

            int offset = 16;

            // A 16×16 square sits 16 px up and left of the entry's corner. A single-value Point
            // moves X and Y together by up to ±6 px. Including the entry's X in the phase keeps
            // entries at different X out of step.
            Rectangle shadowRec = new Rectangle(menuEntry.Bounds.Location - new Point(offset), new Point(offset));
            shadowRec.Location += new Point((int)(6 * Math.Sin(cnt + menuEntry.Bounds.Location.X)));

            // The square is drawn 4 px down and right in translucent black, then moved back and
            // drawn as a black border with a sky-blue fill.
            shadowRec.Location += new Point(4);
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, shadowRec.GetBorder(4), Rectangle.Empty, Color.Black * .5f * menuEntry.Opacity);

            shadowRec.Location -= new Point(4);
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, shadowRec.GetBorder(4), Rectangle.Empty, Color.Black * menuEntry.Opacity);
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, shadowRec, Rectangle.Empty, Color.DeepSkyBlue * menuEntry.Opacity);

            // Comparing against the localized text makes the match work in every language.
            if (menuEntry.Text == vxLocalizer.GetText("Multiplayer"))
            {
                // The icon is at least 32 px and is centred on the entry's bottom-right corner.
                int goalSize = Math.Max(32, vxLayout.GetScaledSize(32));
                var menuRect = new Rectangle(menuEntry.Bounds.Right - goalSize / 2, menuEntry.Bounds.Bottom - goalSize / 2,
                                             goalSize, goalSize);

                vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, menuRect.GetBorder(2), cnstnRec, Color.Black * menuEntry.Opacity);
                vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, menuRect, cnstnRec, Color.White * menuEntry.Opacity);
            }
        }
    }
}
