/*
 * Lays out and draws dialog boxes. SetBounds builds a centred content area from the viewport, then
 * grows it by the margins into FormBounds. It also sets the default width of the shared button art
 * provider. Draw depends on FormBounds from SetBounds. It anchors a title tab at the form's
 * top-left corner, drops a shadow behind the form, lines the dialog's buttons up along the bottom
 * edge from right to left, and then paints the backgrounds and title text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Themes;

namespace SpaceEscape.UI
{
    public class DialogArtProvider : vxDialogArtProvider
    {
        public DialogArtProvider()
        {
            Theme = new vxGUIControlTheme(new vxColourTheme(Color.White, Color.Orange),
                                        new vxColourTheme(Color.Black, Color.White));
            TitleTextColour = Color.White;

            Padding = new Vector2(0) * vxLayout.Scale;
            // SetBounds replaces this margin with a scaled one.
            Margin = new Vector4(80, 40, 80, 50);

            PosOffset = new Vector2(0, 64) * vxLayout.Scale;

            DoTitleTextShadow = true;
            TitleShadowAlpha = 1;
            TitleShadowPadding = new Vector2(2) * vxLayout.Scale;

            DefaultWidth = vxLayout.GetScaledWidth(200);

            TitleSpriteSheetRegion = new Rectangle(312, 0, 458, 122);
        }

        public override void SetBounds()
        {
            base.SetBounds();

            // This also changes the default width for every button drawn through the shared button
            // provider, not only dialog buttons.
            vxGUITheme.ArtProviderForButtons.DefaultWidth = vxLayout.GetScaledWidth(200);
            DefaultWidth = vxLayout.GetScaledWidth(200);
            DefaultHeight = vxLayout.GetScaledHeight(16);

            var scale = vxLayout.Scale;

            // The margin is read as X left, Y top, Z right, W bottom when FormBounds is built
            // below.
            Margin = new Vector4(8 * scale.X, 8 * scale.Y, 16 * scale.X, 8 * scale.Y);

            TitleBounds = new Rectangle((int)TitlePadding.X, (int)TitlePadding.Y, (int)(Viewport.Width - TitlePadding.X * 2), (int)(TitleTextSize.Y + TitlePadding.Y * 2));
            TitlePosition = new Vector2(TitleBounds.X, TitleBounds.Y + TitlePadding.Y);

            float paddingPct = 0.15f;
            // In landscape the dialog is capped at half the viewport width, and it never takes
            // more than 70% of the width. At 1920×1080: landWidth 960, 70% is 1344, so maxWidth is
            // 960. At 1080×1920: 1080 against 756 gives 756.
            int landWidth = Viewport.Width > Viewport.Height ? Viewport.Width / 2 : Viewport.Width;
            int maxWidth = Math.Min((int)(Viewport.Width * (1 - paddingPct * 2)), landWidth);

            // The area is centred horizontally and starts 15% down the screen, with 70% of the
            // height. At 1080 px tall that is top 162 and height 756.
            GUIBounds = new Rectangle(Viewport.Width / 2 - maxWidth / 2,
                (int)(Viewport.Height * paddingPct), maxWidth,
                (int)(Viewport.Height * (1 - paddingPct * 2)));

            // At scale 1 the margins move the form 8 left and 8 up and make it 24 wider and 16
            // taller than GUIBounds.
            FormBounds = new Rectangle((int)(GUIBounds.X - Margin.X), (int)(GUIBounds.Y - Margin.Y),
                (int)(GUIBounds.Width + Margin.X + Margin.Z), (int)(GUIBounds.Height + Margin.Y + Margin.W));
        }

        /// <summary>
        /// Falls back to a 10×10 size when no font is set.
        /// </summary>
        public Vector2 GetTextSize(string text)
        {
            if (Font != null)
            {
                return Font.MeasureString(text);
            }
            else
            {
                return new Vector2(10);
            }
        }

        public override SpriteFont GetFont()
        {
            return vxGUITheme.Fonts.Size16;
        }

        public override void Draw(object guiItem)
        {
            vxDialogBase dialog = (vxDialogBase)guiItem;

            // Setting this flag just before the check below means the dialog's buttons are
            // repositioned on every draw.
            dialog.IsCustomButtonPosition = true;

            // The title is pinned to the form's top-left corner, nudged up and left by a tenth of
            // the title padding.
            TitlePosition = FormBounds.Location.ToVector2() - TitlePadding / 10;

            var titleSize = GetTextSize(dialog.Title) * vxLayout.Scale;

            // The title tab gets three paddings of width on each side of the text but one of
            // height, so it reads as a wide tab.
            TitleBounds = new Rectangle(
                (int)(TitlePosition.X - TitlePadding.X),
                (int)(TitlePosition.Y - TitlePadding.Y), (int)(titleSize.X +
                6 * TitlePadding.X), (int)(titleSize.Y + 2 * TitlePadding.Y));

            // The form is shifted 5 px only for the shadow and moved back straight after, so
            // everything later uses the unshifted bounds.
            FormBounds.Location += new Point(5);

            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, FormBounds, Viewport.Bounds, Color.Black *.5f * dialog.TransitionAlpha);

            FormBounds.Location -= new Point(5);

            if (dialog.IsCustomButtonPosition)
            {
                // Buttons go right to left. Cancel sits 10 scaled px in from the right edge, OK
                // sits left of Cancel with a 50 px gap, and Apply sits left of OK. Their top edge
                // is the form's bottom, so they hang below the form.
                if (dialog.ButtonTypes == vxEnumButtonTypes.OKCancelApply)
                {
                    dialog.CancelButton.Position = new Vector2(FormBounds.Right - dialog.CancelButton.Width, FormBounds.Bottom) - Vector2.UnitX * 10 * vxLayout.ScaleAvg;
                    dialog.CancelButton.Height = vxLayout.GetScaledHeight(56);

                    dialog.OKButton.Position = new Vector2(dialog.CancelButton.Bounds.Left - dialog.OKButton.Width, FormBounds.Bottom) - Vector2.UnitX * 50 * vxLayout.ScaleAvg;
                    dialog.OKButton.Height = vxLayout.GetScaledHeight(56);

                    dialog.ApplyButton.Position = new Vector2(dialog.OKButton.Bounds.Left - dialog.ApplyButton.Width, FormBounds.Bottom) - Vector2.UnitX * 50 * vxLayout.ScaleAvg;
                    dialog.ApplyButton.Height = vxLayout.GetScaledHeight(56);
                }
                if (dialog.ButtonTypes == vxEnumButtonTypes.OKCancel)
                {
                    dialog.CancelButton.Position = new Vector2(FormBounds.Right - dialog.CancelButton.Width, FormBounds.Bottom) - Vector2.UnitX * 10 * vxLayout.ScaleAvg;
                    dialog.CancelButton.Height = vxLayout.GetScaledHeight(56);

                    dialog.OKButton.Position = new Vector2(dialog.CancelButton.Bounds.Left - dialog.OKButton.Width, FormBounds.Bottom) - Vector2.UnitX * 50 * vxLayout.ScaleAvg;
                    dialog.OKButton.Height = vxLayout.GetScaledHeight(56);
                }
                else if (dialog.ButtonTypes == vxEnumButtonTypes.OK)
                {
                    dialog.OKButton.Position = new Vector2(FormBounds.Right - dialog.OKButton.Width, FormBounds.Bottom) - Vector2.UnitX * 10 * vxLayout.ScaleAvg;
                    dialog.OKButton.Height = vxLayout.GetScaledHeight(56);
                }
            }

            // This runs for every button type, so the OK height set above is replaced on each
            // draw.
            dialog.OKButton.Height = vxLayout.GetScaledSize(56);

            // The form background is drawn before the title tab, so the tab overlaps the form.
            RenderUtil.DrawThemeBackground(vxGraphics.SpriteBatch, FormBounds, Color.DeepSkyBlue * 1.125f, dialog.TransitionAlpha, 8);
            RenderUtil.DrawThemeBackground(vxGraphics.SpriteBatch, TitleBounds, Color.Orange * 1.125f, dialog.TransitionAlpha, 8);

            // The shadow is drawn first and offset by TitleShadowPadding, so the white title
            // covers it.
            if (DoTitleTextShadow)
            {
                vxGraphics.SpriteBatch.DrawString(Font, dialog.Title, TitlePosition + TitleShadowPadding, Color.Black * .75f *
                                                  dialog.TransitionAlpha * TitleShadowAlpha, 0, Vector2.Zero,
                                                  vxLayout.ScaleAvg, 0, 1);
            }

            vxGraphics.SpriteBatch.DrawString(Font, dialog.Title, TitlePosition, TitleTextColour * TitleAlpha * dialog.TransitionAlpha,
                                              0, Vector2.Zero, vxLayout.ScaleAvg, 0, 1);
        }
    }
}
