/*
 * Restyles engine message boxes. The constructor sets colours, scaled paddings and the
 * sprite-sheet region for the title tab, and the two draw overrides use these each frame.
 * DrawTitle lays out a tab that sits above the form's top-left corner. It draws the tab's shadow
 * and body from the GUI sprite sheet, then the title text centred on the tab. DrawBackground draws
 * the dialog body over a shadow copy offset from it.
 */
using VerticesEngine;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI;
using VerticesEngine.UI.MessageBoxs;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using static ChaoticWorkshop.SDK.UI.ChaoticUI;

namespace ChaoticWorkshop.SDK.UI
{
    public class MsgBoxArtProvider : vxMessageBoxArtProvider
    {
        public MsgBoxArtProvider()
        {
            Theme = new vxGUIControlTheme(new vxColourTheme(Color.White, Color.Orange), new vxColourTheme(Color.Black));
            TitleTextColour = Color.White;
            TitleBackgroundColour = Color.White;
            // Paddings are given at reference size and converted with vxLayout.GetScaledSize, so
            // the frame keeps its proportions at any resolution.
            Padding = vxLayout.GetScaledSize(new Vector2(45, 45));
            TitlePadding = vxLayout.GetScaledSize(new Vector2(42, 16));
            DoTitleTextShadow = true;
            TitleShadowAlpha = 0.75f;
            TitleShadowPadding = vxLayout.GetScaledSize(new Vector2(6));
            // Pixel rectangle of the title tab art inside vxGUITheme.SpriteSheet; both tab draws
            // in DrawTitle sample it.
            TitleSpriteSheetRegion = new Rectangle(312, 0, 458, 122);
        }

        public override void DrawTitle(vxMessageBox msgBox)
        {
            TitleFont = GetTitleFont();
            var titleTabOffset = vxLayout.GetScaledSize(new Vector2(50, 20));
            // The unscaled measurement is kept because DrawString below uses half of it as origin
            // together with vxLayout.Scale, which centres the scaled text on TitlePosition.
            var titleOrginalSize = TitleFont.MeasureString(msgBox.Title);
            TitleTextSize = vxLayout.GetScaledSize(titleOrginalSize);
            // Example at scale 1, with a title measuring 100 by 20 and the form at (300, 200):
            // TitlePosition is (350, 180) and the bounds start at (300, 170), before GetBorder
            // enlarges them by the tab offset.
            TitlePosition = new Vector2(FormBounds.X + TitleTextSize.X / 2, FormBounds.Y - TitleTextSize.Y);
            TitleBounds = new Rectangle((int)(TitlePosition.X - TitleTextSize.X / 2), (int)(TitlePosition.Y - TitleTextSize.Y / 2), (int)TitleTextSize.X, (int)TitleTextSize.Y);
            TitleBounds = TitleBounds.GetBorder(titleTabOffset);
            var shadow = TitleBounds.GetOffset(TitleShadowPadding);

            // The shadow tab is drawn first so the tab body covers it; both are mirrored with
            // FlipHorizontally.
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, shadow, TitleSpriteSheetRegion, Color.Black * 0.5f * msgBox.TransitionAlpha, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, TitleBounds, TitleSpriteSheetRegion, TitleBackgroundColour * TitleAlpha * msgBox.TransitionAlpha, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);

            if (DoTitleTextShadow)
            {
                vxGraphics.SpriteBatch.DrawString(TitleFont, msgBox.Title, TitlePosition + TitleShadowPadding, Color.Black * msgBox.TransitionAlpha * TitleShadowAlpha * 0.5f, 0, titleOrginalSize / 2, vxLayout.Scale, SpriteEffects.None, 0);
            }

            vxGraphics.SpriteBatch.DrawString(TitleFont, msgBox.Title, TitlePosition, TitleTextColour, 0, titleOrginalSize / 2, vxLayout.Scale, SpriteEffects.None, 0);
        }

        public override void DrawBackground(vxMessageBox msgBox)
        {
            // The shadow copy, offset by 10, is drawn before the body so the body overlaps it.
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, FormBounds.GetOffset(10), UITextureLocs.DialogBckgrndLocation, Color.Black * 0.5f * msgBox.TransitionAlpha);
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, FormBounds, UITextureLocs.DialogBckgrndLocation, Theme.Background.Color * msgBox.TransitionAlpha);
        }
    }
}
