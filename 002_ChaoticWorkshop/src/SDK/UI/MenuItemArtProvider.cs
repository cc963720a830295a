/*
 * Draws each menu entry as a board sprite with a shadow and a nail overlay, then an icon and
 * shadowed text. Every Draw recomputes the entry's bounds from its text size, enlarged while the
 * entry is transitioning, and copies the parent screen's transition alpha into the entry's
 * opacity. This means bounds and opacity are refreshed each frame rather than kept. Boards on even
 * indexes are mirrored, so neighbouring entries alternate.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI;

namespace ChaoticWorkshop.SDK.UI
{
    public class MenuItemArtProvider : vxMenuItemArtProvider
    {
        /// <summary>
        /// The nail overlay region is the same size as the board region and sits right beside it on
        /// the sheet, so both stretch to the same bounds.
        /// </summary>
        Rectangle nailsOverlayLoc = new Rectangle(462, 899, 462, 125);

        public MenuItemArtProvider() : base()
        {
            Padding = new Vector2(128, 40);

            SpriteSheetRegion = new Rectangle(24, 0, 216, 72);
            SpriteSheetRegion = new Rectangle(0, 899, 462, 125);

            Theme = new vxGUIControlTheme(new vxColourTheme(Color.Orange, Color.Red), new vxColourTheme(Color.White));
        }

        /// <summary>
        /// The base result is discarded, and the general theme font is always returned.
        /// </summary>
        public override SpriteFont GetFont()
        {
            base.GetFont();
            return vxGUITheme.Fonts.Font;
        }

        public override void Draw(object guiItem)
        {
            vxMenuEntry menuEntry = (vxMenuEntry)guiItem;
            float textSize = vxLayout.GetScaledSize(15);

            Theme.SetState(menuEntry);

            // The text size grows as TransitionAlpha falls. At alpha 1 the factor is 1, at 0.5 it
            // is 1.5, and at 0 it is 2.
            Vector2 size = (Font.MeasureString(menuEntry.Text) * (1 + (1 - menuEntry.TransitionAlpha)));
            size *= vxLayout.Scale;
            // The bounds are centred on Position and then widened by GetBorder with the scaled
            // padding of 128 by 40.
            menuEntry.Bounds = new Rectangle((menuEntry.Position - (size / 2)).ToPoint(), size.ToPoint()).GetBorder((Padding * vxLayout.Scale).ToPoint());

            // Opacity follows the parent screen, so the whole menu fades together.
            menuEntry.Opacity = menuEntry.ParentScreen.TransitionAlpha;

            // Entries without a texture fall back to DefaultTexture.
            if (menuEntry.Texture == null)
                menuEntry.Texture = DefaultTexture;

            if (DrawBackgroungImage)
            {
                SpriteEffects spriteEffect = menuEntry.Index % 2 == 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;

                //Menu Entry Shadow
                SpriteBatch.Draw(vxGUITheme.SpriteSheet, menuEntry.Bounds.GetOffset(5), SpriteSheetRegion, Color.Black * 0.65f * menuEntry.Opacity, 0, Vector2.Zero, spriteEffect, 1);

                //Menu Entry Background
                SpriteBatch.Draw(vxGUITheme.SpriteSheet, menuEntry.Bounds, SpriteSheetRegion, Theme.Background.Color * menuEntry.Opacity, 0, Vector2.Zero, spriteEffect, 1);

                //Nails
                SpriteBatch.Draw(vxGUITheme.SpriteSheet, menuEntry.Bounds, nailsOverlayLoc, Color.White * menuEntry.Opacity, 0, Vector2.Zero, spriteEffect, 1);
            }

            // The icon sits left of the centred text by half the text width plus 1.65 icon widths,
            // scaled. It is drawn rotated slightly and centred on its own middle.
            float posX = menuEntry.Position.X - vxLayout.GetScaledWidth(Font.MeasureString(menuEntry.Text).X / 2 + menuEntry.IconLocation.Size.X * 1.65f);

            SpriteBatch.Draw(vxGUITheme.SpriteSheet, new Vector2(posX, (float)menuEntry.Bounds.Center.Y), menuEntry.IconLocation, Color.SaddleBrown * 0.85f * menuEntry.Opacity, -0.125f, menuEntry.IconLocation.Size.ToVector2() / 2, vxLayout.ScaleAvg * 1.5f, SpriteEffects.None, 1f);

            Vector2 IconOffset = menuEntry.IconLocation == Rectangle.Empty ? Vector2.Zero : new Vector2(0, 0) * vxLayout.Scale;
            // The text shadow is drawn first, offset by (2, 3) at 75% black, using the same size /
            // 2 origin so it centres with the main text.
            SpriteBatch.DrawString(Font, menuEntry.Text, menuEntry.Position - new Vector2(-2, -3) + IconOffset, Color.Black * 0.75f * menuEntry.Opacity, 0, size / 2, vxLayout.Scale, SpriteEffects.None, 1);
            SpriteBatch.DrawString(Font, menuEntry.Text, menuEntry.Position.ToIntValue() - new Vector2(1, 0) + IconOffset, Theme.Text.Color * menuEntry.Opacity, 0, size / 2, vxLayout.Scale, SpriteEffects.None, 1);
        }
    }
}
