/*
 * Combines a text label with a square toggle-image checkbox that is pinned to the top-right corner
 * of its owning property row. The label is sized to its measured text and draws that text with a
 * soft shadow. Draw renders only the checkbox, leaving the text to DrawText.
 */
using Microsoft.Xna.Framework;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Controls
{
    public class vxPropertySmallButton : vxLabel
    {
        public vxToggleImageButton CheckBox;

        vxPropertyItemBaseClass PropertyControl;

        public vxPropertySmallButton(vxPropertyItemBaseClass Property, string text, Rectangle MainSpriteLoc) :
            base(Property.Engine, text, Vector2.Zero)
        {
            PropertyControl = Property;
            this.Font = Property.Font;
            // The width is the measured text width, and Draw measures it again on each call, so
            // changes to Text are picked up.
            this.Width = (int)Font.MeasureString(Text).X;

            CheckBox = new vxToggleImageButton(Engine, Vector2.Zero, MainSpriteLoc);
            CheckBox.Theme = new vxGUIControlTheme(new vxColourTheme(Color.White, Color.White, Color.White));
        }
        public override void Update()
        {
            base.Update();
            // Each update moves the checkbox so that its right edge lines up with the property
            // row's right edge and its top lines up with the row's top.
            CheckBox.Position = new Vector2((int)PropertyControl.Bounds.Right - CheckBox.Width, (int)PropertyControl.Bounds.Y);
            CheckBox.Update();
        }
        public override void Draw()
        {
            Width = (int)Font.MeasureString(Text).X;
            CheckBox.Draw();
        }

        public override void DrawText()
        {
            // A shadow copy is drawn 2 pixels down and right at 75% black, and then the text
            // itself is drawn in the theme's text colour.
            SpriteBatch.DrawString(Font, Text, Position + Vector2.One * 2, Color.Black * 0.75f, vxLayout.Scale);
            SpriteBatch.DrawString(Font, Text, Position, Theme.Text.Color, vxLayout.Scale);
        }
    }
}
