/*
 * A GUI row that pairs an image button with a text label over a half-transparent black backing.
 * The children sit in GUIItemList with positions relative to the row. Each Draw re-anchors them to
 * the row's current Position, updates them, copies the row's Alpha to them, then draws them. The
 * sprite-sheet constructor builds the button and hands the layout and label to Init, while the
 * texture constructors do both inline.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK
{
    public class ImageTextPropertyGridUIControl : vxGUIControlBaseClass
    {
        public vxButtonImageControl Button;
        public vxLabel Label;
        public Rectangle SpriteSheetLocation;

        /// <summary>
        /// This casts the engine's current scene, so reading it throws InvalidCastException when
        /// the active scene is not a ChaoticBaseLevelScene.
        /// </summary>
        public ChaoticBaseLevelScene CurrentLevel => (ChaoticBaseLevelScene)Engine.CurrentScene;

        /// <summary>
        /// Text reads and writes the label directly, so it relies on Label, which every constructor
        /// path creates.
        /// </summary>
        public string Text
        {
            get => Label.Text;
            set => Label.Text = value;
        }

        System.Collections.Generic.List<vxGUIControlBaseClass> GUIItemList = new System.Collections.Generic.List<vxGUIControlBaseClass>();

        public ImageTextPropertyGridUIControl(vxEngine Engine, Rectangle SpriteSheetLocation, string text, Vector2 Position) : base(Engine)
        {
            this.SpriteSheetLocation = SpriteSheetLocation;
            this.Position = Position;
            this.OriginalPosition = Position;

            int size = Height - (int)Padding.X * 2;
            Button = new vxButtonImageControl(Engine, new Vector2(Padding.X * 2, Padding.Y), SpriteSheetLocation, SpriteSheetLocation, true)
            {
                Width = size,
                Height = size
            };
            Button.Position = Position + Button.OriginalPosition;
            GUIItemList.Add(Button);
            Init(text);
        }

        public ImageTextPropertyGridUIControl(vxEngine Engine, Texture2D texture, string text, Vector2 Position) : this(Engine, texture, texture, text, Position) { }

        public ImageTextPropertyGridUIControl(vxEngine Engine, Texture2D texture, Texture2D hovertexture, string text, Vector2 Position) : base(Engine)
        {
            this.Engine = Engine;
            this.Position = Position;
            this.OriginalPosition = Position;

            Padding = new Vector2(vxLayout.GetScaledSize(5));
            // Padding is a scaled 5 and height a scaled 48. The width runs to a scaled 450 minus
            // the row's X, so rows placed further right are narrower.
            Height = vxLayout.GetScaledSize(48);
            Width = vxLayout.GetScaledSize(450) - (int)Position.X;

            // The button is a square that fills the height less the padding on both sides: a
            // height of 48 and padding of 5 give 38.
            int size = Height - (int)Padding.X * 2;
            Button = new vxButtonImageControl(Engine, new Vector2(Padding.X * 2, Padding.Y), texture, hovertexture, size, size);
            Button.Position = Position + Button.OriginalPosition;
            GUIItemList.Add(Button);
            // This vertical offset centres one line of the font in the row using integer halves.
            // For example, a height of 48 and line spacing of 21 give 24 - 10 = 14.
            float sizeFontHeight = Height / 2 - vxGUITheme.Fonts.Font.LineSpacing / 2;
            // The label sits to the right of the button, five paddings plus the button width from
            // the row's left edge.
            Label = new vxLabel(Engine, text, new Vector2(Padding.X * 5 + size, Padding.Y + sizeFontHeight));
            Label.Position = Position + Label.OriginalPosition;
            Label.Scale = vxLayout.ScaleAvg;
            GUIItemList.Add(Label);
            Label.Font = vxGUITheme.Fonts.Font;
            this.Font = vxGUITheme.Fonts.Font;
            // Every child takes the row's font, which overrides the label font set just above.
            foreach (var item in GUIItemList)
            {
                item.Font = this.Font;
            }
        }

        /// <summary>
        /// Init finishes the sprite-sheet constructor. It sets the scaled layout, adds the label
        /// after the button, and applies the font to both.
        /// </summary>
        private void Init(string text)
        {
            Padding = new Vector2(vxLayout.GetScaledSize(5));
            Height = vxLayout.GetScaledSize(48);
            Width = vxLayout.GetScaledSize(450) - (int)Position.X;

            int size = Height - (int)Padding.X * 2;
            float sizeFontHeight = Height / 2 - vxGUITheme.Fonts.Font.LineSpacing / 2;
            Label = new vxLabel(Engine, text, new Vector2(Padding.X * 5 + size, Padding.Y + sizeFontHeight));
            Label.Position = Position + Label.OriginalPosition;
            Label.Scale = vxLayout.ScaleAvg;
            GUIItemList.Add(Label);
            Label.Font = vxGUITheme.Fonts.Font;
            this.Font = vxGUITheme.Fonts.Font;
            foreach (var item in GUIItemList)
            {
                item.Font = this.Font;
            }
        }

        public override void Draw()
        {
            foreach (var item in GUIItemList)
            {
                // Children store their offsets in OriginalPosition, so moving the row moves them
                // too. Their Update runs only from here.
                item.Position = Position + item.OriginalPosition;
                item.Update();
                item.Alpha = Alpha;
            }
            base.Draw();

            // The backing is drawn after base.Draw and before the children, so the children appear
            // on top of it.
            vxGraphics.SpriteBatch.Draw(vxInternalAssets.Textures.Blank, Bounds, Color.Black * 0.5f * Alpha);
            foreach (var item in GUIItemList)
            {
                item.Draw();
            }
        }
    }
}
