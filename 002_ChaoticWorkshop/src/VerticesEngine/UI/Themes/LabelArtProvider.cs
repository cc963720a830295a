/*
 * Draws labels with a drop shadow. The text is drawn first at a 2-pixel offset in half-transparent
 * black, then at its real position in the theme's text colour. Labels with fixed scale are drawn
 * at scale 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.ContentManagement;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI.Controls;

namespace VerticesEngine.UI.Themes
{
    public class LabelArtProvider : vxLabelArtProvider
    {
        Vector2 ShadowOffset;
        Color ShadowColour;
        public LabelArtProvider()
        {
            ShadowOffset = new Vector2(2);
            ShadowColour = Color.Black;
            // The theme's Text colour, white here, is what Draw uses for the main text.
            Theme = new vxGUIControlTheme(new vxColourTheme(Color.White), new vxColourTheme(Color.White), new vxColourTheme(Color.Black * 0.75f, Color.Black, Color.Black));
            // This replaces the solid black set above with 50% black for the shadow.
            ShadowColour = Color.Black * 0.5f;
        }

        public override void Draw(object guiItem)
        {
            vxLabel elem = (vxLabel)guiItem;

            vxGraphics.SpriteBatch.DrawString(elem.Font, elem.Text, elem.Position + ShadowOffset, ShadowColour, elem.Rotation, elem.Origin, elem.IsScaleFixed ? 1 : elem.Scale, SpriteEffects.None, 0);
            vxGraphics.SpriteBatch.DrawString(elem.Font, elem.Text, elem.Position, (Theme as vxGUIControlTheme).Text.Color, elem.Rotation, elem.Origin, elem.IsScaleFixed ? 1 : elem.Scale, SpriteEffects.None, 0);
        }
    }
}
