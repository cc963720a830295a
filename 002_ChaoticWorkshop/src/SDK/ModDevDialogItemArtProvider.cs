/*
 * Draws one row of the mod list: a themed background, a square preview on the left, then name,
 * author and description stacked to its right, each faded by the row's TransitionAlpha.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK
{
    /// <summary>
    /// Draws a mod of the mod developer's list: its preview image, then its name, author and
    /// description beside it.
    /// </summary>
    public class ModDevDialogItemArtProvider : vxFileDialoglItemArtProvider
    {
        public override void Draw(object guiItem)
        {
            var item = (ModDevDialogItem)guiItem;
            Theme.SetState(item);
            float alpha = item.TransitionAlpha;
            SpriteBatch.Draw(DefaultTexture, item.Bounds, Theme.Background.Color * alpha);

            // The preview is square and as tall as the row minus vertical padding, so a row 80
            // high with Padding.Y 8 gives a 64-pixel image.
            int imageSize = item.Height - (int)Padding.Y * 2;
            var imageBounds = new Rectangle(item.Bounds.X + (int)Padding.X, item.Bounds.Y + (int)Padding.Y, imageSize, imageSize);
            // A mod without a preview gets the plain default texture.
            SpriteBatch.Draw(item.ModPreviewImg ?? DefaultTexture, imageBounds, Color.White * alpha);

            var position = new Vector2(imageBounds.Right + Padding.X * 2, imageBounds.Y);
            var font = vxGUITheme.Fonts.Font;
            var smallFont = vxGUITheme.Fonts.FontSmall;
            SpriteBatch.DrawString(font, item.Text, position, Theme.Text.Color * alpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 1);
            // Each line moves down by its own font's scaled line spacing, so the lines stay apart
            // at any layout scale.
            position.Y += font.LineSpacing * vxLayout.ScaleAvg;
            SpriteBatch.DrawString(smallFont, "by " + item.Author, position, Theme.Text.Color * 0.75f * alpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 1);
            position.Y += smallFont.LineSpacing * vxLayout.ScaleAvg;
            // A null description draws as an empty line.
            SpriteBatch.DrawString(smallFont, item.Description ?? "", position, Theme.Text.Color * 0.75f * alpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 1);
        }
    }
}
