/*
 * Draws a control's tool tip as black text on a white card with a black frame and drop shadow. The
 * tip is placed just below the control's bottom-left corner and sized to the measured text. Each
 * draw also passes the control's ToolTipAlpha through Smooth toward 1 and stores the result.
 */
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using VerticesEngine;

namespace ChaoticWorkshop.SDK.UI
{
    public class ToolTipArtProvider : vxToolTipArtProvider
    {
        /// <summary>
        /// Reused across draws; Draw overwrites its location and size each time.
        /// </summary>
        Rectangle ToolTipBounds = new Rectangle(0, 0, 1, 1);
        Vector2 ToolTipPadding = new Vector2(10, 2);

        public ToolTipArtProvider() : base()
        {
            SpriteSheetRegion = new Rectangle(0, 0, 4, 4);
            // Example: with ScaleAvg 1.5, the default size is 225 by 36.
            DefaultWidth = (int)(150 * vxLayout.ScaleAvg);
            DefaultHeight = (int)(24 * vxLayout.ScaleAvg);

            DoBorder = true;
            BorderWidth = 2;

            Theme = new vxGUIControlTheme(
                new vxColourTheme(Color.Black),
                new vxColourTheme(Color.Black),
                new vxColourTheme(Color.Black * .75f, Color.Black, Color.Black));
        }

        SpriteFont ToolTipFont => vxGUITheme.Fonts.FontTiny;

        public override void Draw(object guiItem)
        {
            var control = (vxGUIControlBaseClass)guiItem;
            ToolTipBounds.Location = new Point(control.Bounds.Left, control.Bounds.Bottom) + vxLayout.GetScaledSize(10, 10).ToPoint();

            var txt = control.ToolTipText;
            var alpha = control.ToolTipAlpha;
            ToolTipBounds.Width = (int)ToolTipFont.MeasureString(txt).X;
            ToolTipBounds.Height = (int)ToolTipFont.MeasureString(txt).Y;

            // The value read above is what this frame draws with; the smoothed value is stored for
            // the next frame.
            control.ToolTipAlpha = vxMathHelper.Smooth(alpha, 1, 4);

            // Drawn back to front: a shadow offset 5 pixels, a black frame 6 pixels out, then a
            // white card 4 pixels out, leaving a 2-pixel black border around the text area.
            SpriteBatch.Draw(DefaultTexture, ToolTipBounds.GetBorder(6).GetOffset(5, 5), Color.Black * 0.65f * alpha);
            SpriteBatch.Draw(DefaultTexture, ToolTipBounds.GetBorder(6), Color.Black * alpha);
            SpriteBatch.Draw(DefaultTexture, ToolTipBounds.GetBorder(4), Color.White * alpha);
            SpriteBatch.DrawString(ToolTipFont, txt, ToolTipBounds.Location.ToVector2(), Color.Black * alpha);
        }
    }
}
