/*
 * Draws buttons as a sprite-sheet panel with a drop shadow and centred, shadowed text. When a
 * button uses its default width, Draw also resizes it from the measured text plus padding, never
 * going below the default size, and rebuilds its bounds. Colours come from the theme once it has
 * been set to the button's state, and they are faded by Opacity and by the button's UI manager
 * alpha.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI.Controls;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.SDK.UI
{
    public class ButtonArtProvider : vxButtonArtProvider
    {
        public ButtonArtProvider() : base()
        {
            Padding = new Vector2(20, 10);
            SpriteSheetRegion = new Rectangle(24, 0, 216, 72);
            Theme.Background = new vxColourTheme(Color.White, Color.Orange);
        }

        public override void Draw(object guiItem)
        {
            vxButtonControl btn = (vxButtonControl)guiItem;
            // This must run before drawing, so that Theme.Background.Color matches the button's
            // current state.
            Theme.SetState(btn);

            if (btn.UseDefaultWidth)
            {
                btn.Width = Math.Max(DefaultWidth, vxLayout.GetScaledWidth(Font.MeasureString(btn.Text).X + (Padding.X * 2)));
                btn.Height = Math.Max(DefaultHeight, vxLayout.GetScaledWidth(Font.MeasureString(btn.Text).Y + (Padding.Y * 2)));
                // The bounds start one full horizontal padding left of Position and half the
                // vertical padding above it.
                btn.Bounds = new Rectangle((int)(btn.Position.X - Padding.X), (int)(btn.Position.Y - Padding.Y / 2), btn.Width, btn.Height);
            }

            float alpha = 1;
            // A button with no UI manager is drawn at full alpha.
            if (btn.UIManager != null)
                alpha = btn.UIManager.Alpha;
               

            if (btn.DoBorder)
                SpriteBatch.Draw(vxGUITheme.SpriteSheet, btn.BorderBounds, SpriteSheetRegion, btn.BorderColour * Opacity * alpha);

            // The shadow is the same panel offset by 4 at 35% black, drawn first so the panel
            // covers it.
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, btn.Bounds.GetOffset(4), SpriteSheetRegion, Color.Black * 0.35f * Opacity * alpha);
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, btn.Bounds, SpriteSheetRegion, Theme.Background.Color * Opacity * alpha);
            // The text shadow sits one pixel down and right at 25% black, under the main text.
            SpriteBatch.DrawString(Font, btn.Text, btn.Bounds.Center.ToVector2() + new Vector2(1, 1), Color.Black * 0.25f, vxLayout.ScaleAvg, vxHorizontalJustification.Center, vxVerticalJustification.Center);
            SpriteBatch.DrawString(Font, btn.Text, btn.Bounds.Center.ToVector2(), Color.Black, vxLayout.ScaleAvg, vxHorizontalJustification.Center, vxVerticalJustification.Center);


        }
    }
}
