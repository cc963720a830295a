/*
 * Draws buttons as a rounded themed background with the label centred on it and, once SetIcon has
 * been called, a sprite-sheet icon placed to the left of the label. SetIcon stores the icon region
 * and turns the icon on; nothing here turns it off again. Drawing fades with both the provider's
 * Opacity and the alpha of the button's UI manager.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;
using static VerticesEngine.UI.Controls.vxButtonControl;

namespace SpaceEscape.UI
{
    public class ButtonArtProvider : vxButtonArtProvider
    {
        Rectangle IconRect;
        bool HasIcon;

        public void SetIcon(Rectangle rect)
        {
            IconRect = rect;
            HasIcon = true;
        }

        public ButtonArtProvider()
        {
            Theme = new vxGUIControlTheme
                (new vxColourTheme(Color.Orange, Color.DeepPink),
                 new vxColourTheme(Color.White));

            Padding = new Vector2(5, 5);

            SpriteSheetRegion = new Rectangle(0, 0, 256, 64);

            // Default size follows the layout scale and is truncated to whole pixels, e.g. a scale
            // of 1.5 gives a width of 300.
            DefaultWidth = (int)(200 * vxLayout.Scale.X);
            DefaultHeight = (int)(18 * vxLayout.Scale.Y);
        }

        public override SpriteFont Font => vxGUITheme.Fonts.Size16;

        protected override void DrawUIControl(vxButtonControl button)
        {
            base.DrawUIControl(button);
            Theme.SetState(button);
            // Each draw replaces the padding set in the constructor with (10, 5).
            Padding = new Vector2(10,5);

            float alpha = 1;

            // Without a UI manager the fade factor stays 1, so only Opacity dims the button.
            if (button.UIManager != null)
            {
                alpha = button.UIManager.Alpha * Alpha;
            }

            RenderUtil.DrawThemeBackground(vxGraphics.SpriteBatch, button.Bounds,
                Theme.Background.Color, Opacity * alpha, 8);

            // The label is centred on the button because its position is the button's centre and
            // its origin is half its measured size.
            vxGraphics.SpriteBatch.DrawString(Font, button.Text,
                                              button.Bounds.Location.ToVector2() + button.Bounds.Size.ToVector2() / 2,
                                              Theme.Text.Color * Opacity * alpha, 0,
                                              Font.MeasureString(button.Text) / 2, vxLayout.Scale, 0, 1);

            if (HasIcon)
            {
                // The icon's centre sits left of the button centre by half the label width plus
                // 32, scaled. For example, a 100-wide label at scale 1 puts it 82 px left. The
                // icon uses alpha but not Opacity.
                vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet,
                                            button.Bounds.Location.ToVector2() + button.Bounds.Size.ToVector2() / 2 - new Vector2(Font.MeasureString(button.Text).X / 2 + 32, 0) * vxLayout.Scale,
                                            IconRect, Color.White * alpha, 0, new Vector2(IconRect.Width / 2, IconRect.Height / 2), vxLayout.ScaleAvg * 1.25f, 0, 1);
            }
        }
    }
}
