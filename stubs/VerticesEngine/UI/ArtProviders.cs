// Stand-in for the VerticesEngine game engine: the art providers of labels, text boxes, sliders, tabs, tool tips, scroll panels and file dialog items.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;

namespace VerticesEngine.UI.Themes
{
    public class vxLabelArtProvider : vxArtProviderBase
    {
        public vxLabelArtProvider()
        {
            Theme = new vxGUIControlTheme(new vxColourTheme(Color.White), new vxColourTheme(Color.White));
        }

        public override void Draw(object guiItem)
        {
            var label = (vxLabel)guiItem;
            float scale = label.IsScaleFixed ? 1 : label.Scale;
            float alpha = label.Alpha * label.TransitionAlpha;
            if (label.IsShadowVisible)
                SpriteBatch.DrawString(label.Font, label.Text, label.Position + label.ShadowOffset, label.ShadowColour * label.ShadowTransparency * alpha, label.Rotation, label.Origin, scale, SpriteEffects.None, 0);
            SpriteBatch.DrawString(label.Font, label.Text, label.Position, label.Theme.Text.Color * alpha, label.Rotation, label.Origin, scale, SpriteEffects.None, 0);
        }
    }

    /// <summary>Draws a text box: its background (lighter while edited), the visible text and the caret.</summary>
    public class vxTextboxArtProvider : vxArtProviderBase
    {
        /// <summary>The box drawn behind the text, set from the text box as it is drawn.</summary>
        public Rectangle Bounds;
        public virtual string Caret => "|";

        public vxTextboxArtProvider()
        {
            DefaultWidth = 200;
            DefaultHeight = 28;
            Theme = new vxGUIControlTheme(new vxColourTheme(Color.Black * 0.5f, Color.Black * 0.65f, Color.Black * 0.25f), new vxColourTheme(Color.White), new vxColourTheme(Color.Gray, Color.White));
            Theme.Background.SelectedColour = Color.Black * 0.8f;
        }

        public override void Draw(object guiItem)
        {
            var box = (vxTextbox)guiItem;
            Theme.SetState(box);
            Bounds = box.Bounds;
            float alpha = box.TransitionAlpha;
            if (!box.IsBackgroundTransparent || box.HasFocus || box.IsSelected)
            {
                if (DoBorder)
                    DrawBox(Bounds.GetBorder(BorderWidth), Theme.Border.Color * alpha);
                if (BackgroundImage != null)
                    SpriteBatch.Draw(BackgroundImage, Bounds, Theme.Background.Color * alpha);
                else
                    DrawBox(Bounds, Theme.Background.Color * alpha);
            }
            SpriteBatch.DrawString(box.Font, box.DisplayText, box.Position + box.TextPositionOffset, Theme.Text.Color * alpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
            SpriteBatch.DrawString(box.Font, Caret, box.CaretPosition, Theme.Text.Color * box.CaretAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
        }
    }

    /// <summary>Draws a slider: its track and its thumb.</summary>
    public class vxSliderArtProvider : vxArtProviderBase
    {
        public Texture2D SliderTexture { get; set; } = vxInternalAssets.Textures.Blank;

        public override void Draw(object guiItem)
        {
            var slider = (vxSlider)guiItem;
            slider.Bounds = new Rectangle(slider.SliderPosition.ToPoint(), new Point(slider.Height, slider.Height));
            slider.MarkerRec = new Rectangle((int)slider.Position.X, (int)(slider.Position.Y + slider.Height / 2 - slider.TotalHeight / 2), slider.TotalWidth, slider.TotalHeight);
            SpriteBatch.Draw(DefaultTexture, slider.MarkerRec, Color.Black * slider.TransitionAlpha);
            SpriteBatch.Draw(SliderTexture, slider.Bounds, slider.Theme.Background.Color * slider.TransitionAlpha);
        }
    }

    /// <summary>Draws the tab of a slide tab page, with its title turned on its side.</summary>
    public class vxTabPageTabArtProvider : vxArtProviderBase
    {
        public vxTabPageTabArtProvider()
        {
            Theme = new vxGUIControlTheme(new vxColourTheme(Color.DimGray, Color.DarkOrange), new vxColourTheme(Color.White));
        }

        public override void Draw(object guiItem)
        {
            var page = (vxSlideTabPage)guiItem;
            Theme.Background.SetState(page.TabHasFocus || page.IsOpen, page.IsEnabled);
            float alpha = page.TransitionAlpha;
            if (SpriteSheetRegion != Rectangle.Empty)
                SpriteBatch.Draw(vxGUITheme.SpriteSheet, page.TabBounds, SpriteSheetRegion, Theme.Background.Color * alpha);
            else
                DrawBox(page.TabBounds, Theme.Background.Color * alpha);
            var size = page.Font.MeasureString(page.Text);
            SpriteBatch.DrawString(page.Font, page.Text, page.TabBounds.Center.ToVector2(), Theme.Text.Color * alpha, -MathHelper.PiOver2, size / 2, vxLayout.ScaleAvg, SpriteEffects.None, 0);
        }
    }

    /// <summary>Draws a control's tool tip below it, fading in.</summary>
    public class vxToolTipArtProvider : vxArtProviderBase
    {
        public override void Draw(object guiItem)
        {
            var control = (vxGUIControlBaseClass)guiItem;
            var font = vxGUITheme.Fonts.FontTiny;
            var size = font.MeasureString(control.ToolTipText);
            var bounds = new Rectangle(control.Bounds.Left, control.Bounds.Bottom + 4, (int)size.X, (int)size.Y);
            control.ToolTipAlpha = MathHelper.Min(1, control.ToolTipAlpha + 0.1f);
            DrawBox(bounds.GetBorder(4), Color.Black * 0.85f * control.ToolTipAlpha);
            SpriteBatch.DrawString(font, control.ToolTipText, bounds.Location.ToVector2(), Color.White * control.ToolTipAlpha);
        }
    }

    /// <summary>
    /// Draws a scroll panel: the background, then (clipped to the panel) its internals and items,
    /// then the scroll bar.
    /// </summary>
    public class vxScrollPanelArtProvider : vxArtProviderBase
    {
        /// <summary>The panel's clipping area, set while the panel is drawn.</summary>
        public Rectangle ScissorRectangle { get; protected set; }

        public virtual void DrawPanelBackground(vxScrollPanel panel)
        {
            SpriteBatch.Draw(DefaultTexture, panel.Bounds, Color.Black * 0.25f * panel.TransitionAlpha);
        }

        /// <summary>Draws the items (the caller has clipped to the panel).</summary>
        public virtual void DrawPanelInternals(vxScrollPanel panel)
        {
            if (BackgroundImage != null)
                SpriteBatch.Draw(BackgroundImage, new Rectangle(panel.Bounds.X, (int)(panel.Bounds.Y - panel.ScrollOffset), panel.Width, panel.ScrollBar.ScrollLength), Theme.Background.Color * panel.TransitionAlpha);
            foreach (var item in panel.Items)
                if (item.IsVisible && item.Bounds.Bottom >= panel.Bounds.Top && item.Bounds.Top <= panel.Bounds.Bottom)
                    item.DrawWithText();
        }

        public override void Draw(object guiItem)
        {
            var panel = (vxScrollPanel)guiItem;
            var device = vxGraphics.GraphicsDevice;
            ScissorRectangle = Rectangle.Intersect(panel.Bounds, device.Viewport.Bounds);
            DrawPanelBackground(panel);
            SpriteBatch.End();
            var scissor = device.ScissorRectangle;
            device.ScissorRectangle = ScissorRectangle;
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, new RasterizerState { ScissorTestEnable = true });
            DrawPanelInternals(panel);
            SpriteBatch.End();
            device.ScissorRectangle = scissor;
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, RasterizerState.CullNone);
            panel.ScrollBar.Draw();
        }
    }

    /// <summary>Draws an entry of a file (or mod, or workshop item) list: its image, its text, highlighted while selected.</summary>
    public class vxFileDialoglItemArtProvider : vxArtProviderBase
    {
        public vxFileDialoglItemArtProvider()
        {
            Theme = new vxGUIControlTheme(new vxColourTheme(Color.Black * 0.5f, Color.DarkOrange), new vxColourTheme(Color.White));
        }

        public override void Draw(object guiItem)
        {
            var item = (vxScrollPanelItem)guiItem;
            Theme.SetState(item);
            float alpha = item.TransitionAlpha;
            DrawBox(item.Bounds, Theme.Background.Color * alpha);
            int imageSize = item.Height - (int)Padding.Y * 2;
            if (item.ButtonImage != null)
                SpriteBatch.Draw(item.ButtonImage, new Rectangle(item.Bounds.X + (int)Padding.X, item.Bounds.Y + (int)Padding.Y, imageSize, imageSize), Color.White * alpha);
            var textPosition = new Vector2(item.Bounds.X + Padding.X * 2 + (item.ButtonImage != null ? imageSize : 0), item.Bounds.Y + Padding.Y);
            SpriteBatch.DrawString(item.Font, item.Text, textPosition, Theme.Text.Color * alpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
        }
    }
}
