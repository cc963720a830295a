/*
 * Draws text boxes in the blueprint style. The constructor fixes size, border and per-state
 * colours. Draw picks the current colours from the control's state and sizes a box around the
 * text. It then draws the background, the text with a drop shadow, and an I-shaped caret.
 * Multi-line boxes draw their display text as is, while single-line boxes trim it to fit the box
 * width.
 */
using VerticesEngine;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;
using Microsoft.Xna.Framework;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework.Graphics;

namespace ChaoticWorkshop.SDK.UI
{
    public class TextboxArtProvider : vxTextboxArtProvider
    {
        public override string Caret => "I";

        public TextboxArtProvider() : base()
        {
            DefaultWidth = 150;
            DefaultHeight = 24;

            DoBorder = true;
            BorderWidth = 2;

            // Multiplying a Color by a float scales every channel, so each state is a lighter
            // multiple of the same blue.
            Theme.Background.NormalColour = ChaoticUI.Colors.BlueprintBlue * 1.05f;
            Theme.Background.HoverColour = ChaoticUI.Colors.BlueprintBlue * 1.2f;
            Theme.Background.SelectedColour = ChaoticUI.Colors.BlueprintBlue * 1.52f;

            Theme.Text.NormalColour = Color.WhiteSmoke;
            Theme.Text.HoverColour = Color.WhiteSmoke;
            Theme.Text.SelectedColour = Color.Black;

            Theme.Border = new vxColourTheme(ChaoticUI.Colors.MinorConstructionLine, ChaoticUI.Colors.MajorConstructionLine, Color.Black);

            BackgroundImage = DefaultTexture;

            Padding = new Vector2(5);
        }

        public override void Draw(object guiItem)
        {
            vxTextbox ctrl = (vxTextbox)guiItem;
            // This must run before any draw below, since the Theme colour reads use the state
            // chosen here.
            base.Theme.SetState(ctrl);
            Bounds = new Rectangle((int)(ctrl.Position.X - Padding.X), (int)(ctrl.Position.Y - Padding.Y / 2.0f), (int)(ctrl.Width + Padding.X), (int)((double)ctrl.Height + (double)Padding.Y));
            // Height is replaced by one font line plus half the vertical padding: LineSpacing 18
            // and Padding.Y 5 give 20.
            Bounds.Height = (int)(Font.LineSpacing + Padding.Y / 2.0f);
            Vector2 position = ctrl.Position + ctrl.TextPositionOffset;
            
            if (ctrl.IsBackgroundTransparent)
            {
                if (ctrl.HasFocus)
                {
                    vxGraphics.SpriteBatch.Draw(DefaultTexture, Bounds, Theme.Background.Color * 0.33f * ctrl.TransitionAlpha);
                }
            }
            else
            {
                // The border fill is one pixel larger on each side and drawn first, so the
                // background drawn next leaves only that ring visible.
                vxGraphics.SpriteBatch.Draw(DefaultTexture, Bounds.GetBorder(1), Theme.Border.Color * 2.5f * ctrl.TransitionAlpha);
                vxGraphics.SpriteBatch.Draw(DefaultTexture, Bounds, Theme.Background.Color * ctrl.TransitionAlpha);
            }

            if (ctrl.IsMultiLine)
            {
                vxGraphics.SpriteBatch.DrawString(Font, ctrl.DisplayText, ctrl.Position, Theme.Text.Color * ctrl.TransitionAlpha);
            }
            else
            {
                // Any exception inside, such as from a Substring index beyond the text, skips the
                // text for this frame while the caret below is still drawn.
                try
                {
                    if (ctrl.Text != "")
                    {
                        position.X += vxLayout.GetScaledWidth(Font.MeasureString(ctrl.Text.Substring(0, ctrl.DisplayTextStart + 1)).X);
                    }
                    var displayText = ctrl.DisplayText;
                    // Removes one trailing character at a time until the scaled width fits the box
                    // less its horizontal padding; with Bounds.Width 155 and Padding.X 5 the limit
                    // is 150.
                    while ((double)vxLayout.GetScaledWidth((float)this.Font.MeasureString(displayText).X) > (double)Bounds.Width - (double)Padding.X)
                        displayText = displayText.Substring(0, displayText.Length - 1);
                    // The shadow copy sits two pixels down and right, darker while focused.
                    vxGraphics.SpriteBatch.DrawString(Font, displayText, ctrl.Position + Vector2.One * 2f, (ctrl.HasFocus ? Color.Black * 0.5f : Color.Black * 0.25f) * ctrl.TransitionAlpha, vxLayout.Scale);
                    vxGraphics.SpriteBatch.DrawString(Font, displayText, ctrl.Position, Color.White * ctrl.TransitionAlpha, vxLayout.Scale);
                }
                catch { }
            }
            // The caret shadow and caret are both shifted two pixels right, faded by CaretAlpha,
            // and drawn in single-line and multi-line modes.
            vxGraphics.SpriteBatch.DrawString(Font, Caret, ctrl.CaretPosition + Vector2.UnitX * 2f + Vector2.One * 2f, Color.Black * 0.5f * ctrl.CaretAlpha, vxLayout.Scale);
            vxGraphics.SpriteBatch.DrawString(Font, Caret, ctrl.CaretPosition + Vector2.UnitX * 2f, Color.White * ctrl.CaretAlpha, vxLayout.Scale);
        }
    }
}
