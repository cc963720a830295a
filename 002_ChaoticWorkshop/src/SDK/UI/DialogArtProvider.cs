/*
 * Lays out and draws the chrome around dialogs. The constructor sets the colour theme and the
 * title styling. SetBounds makes the content area the middle 70% of the viewport and widens it by
 * the margins to get the form. Draw reads GUIBounds and FormBounds, so SetBounds must run before
 * it. Draw places the title above the content area's top-left corner, then paints, from back to
 * front, the form shadow, the form, the title backing with its shadow, and the title text with its
 * shadow. SetButtonPositions does nothing here, so the base class never moves the buttons through
 * it.
 */
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.Dialogs;
using Microsoft.Xna.Framework;
using VerticesEngine.Input;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using VerticesEngine.UI.Themes;
using ChaoticWorkshop.SDK.UI;

namespace ChaoticWorkshop.SDK.UI
{
    public class DialogArtProvider : vxDialogArtProvider
    {
        public DialogArtProvider() : base()
        {
            Theme = new vxGUIControlTheme(new vxColourTheme(Color.White, Color.Orange), new vxColourTheme(Color.Black, Color.White));

            TitleTextColour = Color.WhiteSmoke;
            ButtonBuffer = 25;
            // Padding and Margin are scaled by vxLayout.Scale at construction. SetBounds later
            // recomputes Margin with a larger bottom value of 64.
            Padding = new Vector2(10, 10) * vxLayout.Scale;
            Vector2 scale = vxLayout.Scale;
            Margin = new Vector4(80 * scale.X, 40 * scale.Y, 80 * scale.X, 50 * scale.Y);
            PosOffset = new Vector2(0, 20);

            DoTitleTextShadow = true;
            TitleShadowAlpha = 1;
            TitleShadowPadding = new Vector2(6, 6);
            TitleBackgroundColour = Color.White;
            TitleSpriteSheetRegion = new Rectangle(312, 0, 458, 122);
        }

        /// <summary>
        /// Sets the dialog bounds.
        /// </summary>
        public override void SetBounds()
        {
            // The base runs first, and GUIBounds and FormBounds are then replaced, so only this
            // layout takes effect.
            base.SetBounds();

            Vector2 scale = vxLayout.Scale;
            Margin = new Vector4(80 * scale.X, 40 * scale.Y, 80 * scale.X, 64 * scale.Y);

            // The value 0.15 is the fraction inset on each side. On a 1280 by 720 viewport,
            // GUIBounds becomes X 192, Y 108, width 896 and height 504.
            float alpha = .15f;
            GUIBounds = new Rectangle((int)(Viewport.Width * alpha), (int)(Viewport.Height * alpha), (int)(Viewport.Width * (1 - alpha * 2)), (int)(Viewport.Height * (1 - alpha * 2)));
            // The form grows past GUIBounds by the left/top/right/bottom margins. At scale 1 the
            // example above gives X 112, Y 68, width 1056 and height 608.
            FormBounds = new Rectangle((int)(GUIBounds.X - Margin.X), (int)(GUIBounds.Y - Margin.Y), (int)(GUIBounds.Width + Margin.X + Margin.Z), (int)(GUIBounds.Height + Margin.Y + Margin.W));
        }
        /// <summary>
        /// Leaves the button positions unchanged.
        /// </summary>
        public override void SetButtonPositions(vxDialogBase dialog)
        {
        }

        /// <summary>
        /// Draws the dialog.
        /// </summary>
        public override void Draw(object guiItem)
        {
            vxDialogBase messageBox = (vxDialogBase)guiItem;
            Vector2 border = vxLayout.GetScaledSize(new Vector2(50, 20));

            Vector2 titleSize = TitleFont.MeasureString(messageBox.Title);
            TitleTextSize = vxLayout.GetScaledSize(titleSize);

            // TitlePosition is the centre of the title text: half the title width right of the
            // content's left edge, and one full title height above its top.
            TitlePosition = new Vector2(GUIBounds.X + (TitleTextSize.X / 2), GUIBounds.Y - TitleTextSize.Y);
            TitleBounds = new Rectangle((int)(TitlePosition.X - (TitleTextSize.X / 2)), (int)(TitlePosition.Y - (TitleTextSize.Y / 2)), (int)(TitleTextSize.X), (int)(TitleTextSize.Y));
            // The title backing is the text rectangle widened by the scaled 50 by 20 border.
            TitleBounds = TitleBounds.GetBorder(border);

            Rectangle titleShadowBounds = TitleBounds.GetOffset(TitleShadowPadding);


            // This is called on every Draw but is empty here, so the dialog's buttons keep their
            // positions.
            SetButtonPositions(messageBox);

            // The form shadow is the background sprite offset by 5 at 75% black, drawn before the
            // form itself.
            int formBorder = 5;

            //form background shadow
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, FormBounds.GetOffset(formBorder), ChaoticUI.UITextureLocs.DialogBckgrndLocation, Color.Black * 0.75f);

            //form background
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, FormBounds, ChaoticUI.UITextureLocs.DialogBckgrndLocation, Theme.Background.Color);

            //title text shadow
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, titleShadowBounds, TitleSpriteSheetRegion, Color.Black * 0.5f * messageBox.TransitionAlpha, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);

            //title texture
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, TitleBounds, TitleSpriteSheetRegion, TitleBackgroundColour * TitleAlpha * messageBox.TransitionAlpha, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);

            //title shadow
            if (DoTitleTextShadow)
                SpriteBatch.DrawString(TitleFont, messageBox.Title, TitlePosition + TitleShadowPadding, Color.Black * messageBox.TransitionAlpha * TitleShadowAlpha * .5f, 0, titleSize / 2, vxLayout.Scale, SpriteEffects.None, 0);

            //title text
            SpriteBatch.DrawString(TitleFont, messageBox.Title, TitlePosition, TitleTextColour, 0, titleSize / 2, vxLayout.Scale, SpriteEffects.None, 0);
        }
    }
}
