// Stand-in for the VerticesEngine game engine: the GUI theme, its fonts and the art providers.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using VerticesEngine.Screens.Async;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.MessageBoxs;

namespace VerticesEngine.UI
{
    /// <summary>
    /// Holds the GUI theme for this stub. Each vxColourTheme keeps one current Color, chosen by
    /// SetState in the order disabled, then selected, then hovered, then normal; vxGUIControlTheme
    /// applies a control's state to its background, text and border in one call. The font pack is
    /// loaded from the game's content on its first read, using the language setting. The art
    /// providers draw controls as plain boxes with centred text, and they size menus, dialogs and
    /// message boxes from the viewport each time they are drawn or laid out.
    /// </summary>
    public enum vxEnumTextHorizontalJustification { Left, Center, Right }
}

namespace VerticesEngine.UI.Themes
{
    /// <summary>A colour for the normal state and one for the hovered state; Color is the current one.</summary>
    public class vxColourTheme
    {
        public Color NormalColour { get; set; }
        public Color HoverColour { get; set; }
        public Color DisabledColour { get; set; }
        /// <summary>The colour while the control is selected (a text box being edited, a chosen file).</summary>
        public Color SelectedColour { get; set; }
        public Color Color { get; private set; }

        public vxColourTheme(Color normal) : this(normal, normal) { }

        public vxColourTheme(Color normal, Color hover) : this(normal, hover, normal * 0.5f) { }

        public vxColourTheme(Color normal, Color hover, Color selected, Color disabled) : this(normal, hover, disabled)
        {
            SelectedColour = selected;
        }

        public vxColourTheme(Color normal, Color hover, Color disabled)
        {
            NormalColour = normal;
            HoverColour = hover;
            DisabledColour = disabled;
            SelectedColour = hover;
            Color = normal;
        }

        public void SetState(bool hasFocus, bool isEnabled = true, bool isSelected = false) =>
            Color = !isEnabled ? DisabledColour : isSelected ? SelectedColour : hasFocus ? HoverColour : NormalColour;
    }

    public class vxGUIControlTheme
    {
        public vxColourTheme Background { get; set; }
        public vxColourTheme Text { get; set; }
        public vxColourTheme Border { get; set; }

        public vxGUIControlTheme(vxColourTheme background) : this(background, new vxColourTheme(Color.White)) { }

        public vxGUIControlTheme(vxColourTheme background, vxColourTheme text) : this(background, text, new vxColourTheme(Color.Black)) { }

        public vxGUIControlTheme(vxColourTheme background, vxColourTheme text, vxColourTheme border)
        {
            Background = background;
            Text = text;
            Border = border;
        }

        /// <summary>Takes the colours for the control's state (selected: a text box being edited, a toggled-on control).</summary>
        public void SetState(vxGUIControlBaseClass control)
        {
            bool isSelected = control.IsInSelectedState;
            Background.SetState(control.HasFocus, control.IsEnabled, isSelected);
            Text.SetState(control.HasFocus, control.IsEnabled, isSelected);
            Border.SetState(control.HasFocus, control.IsEnabled, isSelected);
        }
    }

    /// <summary>The fonts of a language: "{root}/{language}/font_{language}_{size}".</summary>
    public class vxFontPack
    {
        public SpriteFont Size8 { get; }
        public SpriteFont Size10 { get; }
        public SpriteFont Size12 { get; }
        public SpriteFont Size14 { get; }
        public SpriteFont Size16 { get; }
        public SpriteFont Size20 { get; }
        public SpriteFont Size24 { get; }
        public SpriteFont Size36 { get; }
        public SpriteFont Size48 { get; }
        SpriteFont font, fontSmall, fontTiny, fontTitle;
        /// <summary>The game's fonts by use; each falls back to a size of the pack until the game sets it.</summary>
        public SpriteFont Font { get => font ?? Size16; set => font = value; }
        public SpriteFont FontSmall { get => fontSmall ?? Size12; set => fontSmall = value; }
        public SpriteFont FontTiny { get => fontTiny ?? Size10; set => fontTiny = value; }
        public SpriteFont FontTitle { get => fontTitle ?? Size24; set => fontTitle = value; }

        public vxFontPack(string rootPath, string language)
        {
            SpriteFont Load(int size) => vxEngine.Instance.Game.Content.Load<SpriteFont>($"{rootPath}/{language}/font_{language}_{size}");
            Size8 = Load(8);
            Size10 = Load(10);
            Size12 = Load(12);
            Size14 = Load(14);
            Size16 = Load(16);
            Size20 = Load(20);
            Size24 = Load(24);
            Size36 = Load(36);
            Size48 = Load(48);
        }
    }

    /// <summary>Sprite sheet regions of the theme's parts.</summary>
    public class vxSpriteSheetLocations
    {
        public Rectangle BlankLoc = new Rectangle(0, 0, 1, 1);
        public Rectangle ArrowBtnFwd = new Rectangle(0, 0, 64, 64);
        public Rectangle ArrowBtnBack = new Rectangle(0, 0, 64, 64);
        public Rectangle ToggleOn = new Rectangle(0, 0, 32, 32);
        public Rectangle ToggleOff = new Rectangle(0, 0, 32, 32);
    }

    /// <summary>The theme: fonts, sprite sheet and the art provider for each kind of control.</summary>
    public static partial class vxGUITheme
    {
        public static string FontRootPath { get; set; } = "fonts";
        static vxFontPack fonts;
        public static vxFontPack Fonts
        {
            get => fonts ?? (fonts = new vxFontPack(FontRootPath, vxSettings.Language));
            set => fonts = value;
        }

        static Texture2D spriteSheet;
        public static Texture2D SpriteSheet
        {
            get => spriteSheet ?? vxInternalAssets.Textures.Blank;
            set => spriteSheet = value;
        }

        /// <summary>Loads the theme's sprite sheet from the game's content (the engine's own is not shipped, so useCustom only names where it comes from).</summary>
        public static void LoadSpriteSheet(bool useCustom, string path)
        {
            SpriteSheet = vxEngine.Instance.Game.Content.Load<Texture2D>(path);
        }

        public static vxSpriteSheetLocations SpriteSheetLoc { get; } = new vxSpriteSheetLocations();

        /// <summary>The theme's GUI sounds: set by the game, played through the controls' PlaySound (silent while unset).</summary>
        public static class SoundEffects
        {
            public static SoundEffect MenuHover { get; set; }
            public static SoundEffect MenuConfirm { get; set; }
        }

        public static vxButtonArtProvider ArtProviderForButtons { get; set; } = new vxButtonArtProvider();
        public static vxMenuScreenArtProvider ArtProviderForMenuScreen { get; set; } = new vxMenuScreenArtProvider();
        public static vxMenuItemArtProvider ArtProviderForMenuScreenItems { get; set; } = new vxMenuItemArtProvider();
        public static vxMessageBoxArtProvider ArtProviderForMessageBoxes { get; set; } = new vxMessageBoxArtProvider();
        public static vxDialogArtProvider ArtProviderForDialogs { get; set; } = new vxDialogArtProvider();
        public static vxScrollBarArtProvider ArtProviderForScrollBars { get; set; } = new vxScrollBarArtProvider();
        public static vxScrollPanelArtProvider ArtProviderForScrollPanel { get; set; } = new vxScrollPanelArtProvider();
        public static vxLabelArtProvider ArtProviderForLabels { get; set; } = new vxLabelArtProvider();
        public static vxTextboxArtProvider ArtProviderForTextboxes { get; set; } = new vxTextboxArtProvider();
        public static vxSliderArtProvider ArtProviderForSlider { get; set; } = new vxSliderArtProvider();
        public static vxTabPageTabArtProvider ArtProviderForTabs { get; set; } = new vxTabPageTabArtProvider();
        public static vxToolTipArtProvider ArtProviderForToolTips { get; set; } = new vxToolTipArtProvider();
        public static vxFileDialoglItemArtProvider ArtProviderForFileDialogItem { get; set; } = new vxFileDialoglItemArtProvider();
        public static vxLoadingScreenRenderer LoadingScreenRenderer { get; set; } = new vxLoadingScreenRenderer();
    }

    /// <summary>Common parts of the art providers, which draw a kind of control.</summary>
    public abstract partial class vxArtProviderBase
    {
        public vxGUIControlTheme Theme { get; set; } = new vxGUIControlTheme(new vxColourTheme(Color.DimGray, Color.DarkOrange), new vxColourTheme(Color.White));
        public Vector2 Padding { get; set; } = new Vector2(8);
        public Vector4 Margin { get; set; }
        public float Alpha { get; set; } = 1;
        public float Opacity { get; set; } = 1;
        public int DefaultWidth { get; set; } = 200;
        public int DefaultHeight { get; set; } = 32;
        public Rectangle SpriteSheetRegion { get; set; }
        public bool DoBorder { get; set; }
        public int BorderWidth { get; set; } = 2;
        public Texture2D BackgroundImage { get; set; }
        public virtual SpriteFont Font => GetFont();
        public virtual SpriteFont GetFont() => vxGUITheme.Fonts.Size16;
        public Texture2D DefaultTexture => vxInternalAssets.Textures.Blank;
        public vxSpriteBatch SpriteBatch => vxGraphics.SpriteBatch;
        public static Viewport Viewport => vxGraphics.GraphicsDevice.Viewport;

        public virtual void Draw(object guiItem) { }

        protected void DrawBox(Rectangle bounds, Color color) => SpriteBatch.Draw(DefaultTexture, bounds, color);

        protected void DrawCentredText(string text, Rectangle bounds, Color color)
        {
            var size = Font.MeasureString(text ?? "");
            SpriteBatch.DrawString(Font, text ?? "", bounds.Center.ToVector2(), color, 0, size / 2, vxLayout.ScaleAvg, SpriteEffects.None, 1);
        }
    }

    public class vxButtonArtProvider : vxArtProviderBase
    {
        public override void Draw(object guiItem) => DrawUIControl((vxButtonControl)guiItem);

        protected virtual void DrawUIControl(vxButtonControl button)
        {
            Theme.SetState(button);
            DrawBox(button.Bounds, Theme.Background.Color * Opacity * button.Alpha);
            DrawCentredText(button.Text, button.Bounds, Theme.Text.Color * Opacity * button.Alpha);
        }
    }

    /// <summary>Draws a menu's title and lays its entries out in a column.</summary>
    public class vxMenuScreenArtProvider : vxArtProviderBase
    {
        public vxEnumTextHorizontalJustification TextJustification { get; set; } = vxEnumTextHorizontalJustification.Center;
        public Rectangle TitleSpriteSheetRegion { get; set; }
        public bool IsTitleTextShadowVisible { get; set; }
        public bool IsTitleBackgroundVisible { get; set; } = true;
        public float TitleShadowAlpha { get; set; } = 0.5f;
        public Vector2 TitlePadding { get; set; } = new Vector2(16);
        public Vector2 TitleShadowPadding { get; set; } = new Vector2(2);
        public Vector2 MenuStartPosition { get; set; }
        /// <summary>The step from one entry to the next, set while the entries are laid out.</summary>
        public Vector2 NextMenuItemOffset { get; set; }
        public Color TitleColor { get; set; } = Color.White;
        public bool IsTitleVisible { get; set; } = true;
        public Vector2 TitlePosition { get; set; }
        public Rectangle TitleBoundingRectangle { get; set; }

        public virtual void SetTitlePosition(vxMenuBaseScreen menuScreen)
        {
            TitlePosition = new Vector2(Viewport.Width / 2, 100 * vxLayout.ScaleAvg);
        }

        /// <summary>Places the entries one below the other from MenuStartPosition.</summary>
        protected virtual void UpdateMenuEntryLocations(vxMenuBaseScreen menuScreen)
        {
            var position = MenuStartPosition;
            foreach (var entry in menuScreen.MenuEntries)
            {
                entry.UpdateSize();
                float x = TextJustification == vxEnumTextHorizontalJustification.Center ? position.X - entry.Width / 2
                    : TextJustification == vxEnumTextHorizontalJustification.Right ? position.X - entry.Width : position.X;
                // Entries slide in from the side while the screen transitions.
                x += (float)Math.Pow(menuScreen.TransitionPosition, 2) * 256 * (menuScreen.ScreenState == ScreenState.TransitioningOn ? -1 : 1);
                entry.Position = new Vector2(x, position.Y);
                NextMenuItemOffset = new Vector2(0, entry.Height + Margin.Y);
                position += NextMenuItemOffset;
            }
        }

        internal void LayOut(vxMenuBaseScreen menuScreen)
        {
            if (MenuStartPosition == Vector2.Zero)
                MenuStartPosition = new Vector2(Viewport.Width / 2, Viewport.Height / 3);
            SetTitlePosition(menuScreen);
            UpdateMenuEntryLocations(menuScreen);
        }

        public override void Draw(object guiItem)
        {
            var menuScreen = (vxMenuBaseScreen)guiItem;
            LayOut(menuScreen);
            if (!IsTitleVisible || string.IsNullOrEmpty(menuScreen.MenuTitle))
                return;
            var size = Font.MeasureString(menuScreen.MenuTitle) * vxLayout.ScaleAvg;
            if (IsTitleTextShadowVisible)
                SpriteBatch.DrawString(Font, menuScreen.MenuTitle, TitlePosition - size / 2 + TitleShadowPadding, Color.Black * TitleShadowAlpha * menuScreen.TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
            SpriteBatch.DrawString(Font, menuScreen.MenuTitle, TitlePosition - size / 2, TitleColor * menuScreen.TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
        }
    }

    public class vxMenuItemArtProvider : vxArtProviderBase
    {
        /// <summary>Draws the entry's background box (or image) behind its text.</summary>
        public bool DrawBackgroungImage { get; set; } = true;

        public override void Draw(object guiItem)
        {
            var entry = (vxMenuEntry)guiItem;
            Theme.SetState(entry);
            if (DrawBackgroungImage)
                DrawBox(entry.Bounds, Theme.Background.Color * entry.ParentScreen.TransitionAlpha);
            DrawCentredText(entry.Text, entry.Bounds, Theme.Text.Color * entry.ParentScreen.TransitionAlpha);
        }
    }

    /// <summary>Lays out a dialog: the form, its content area (GUIBounds) and title.</summary>
    public class vxDialogArtProvider : vxArtProviderBase
    {
        public Color TitleTextColour { get; set; } = Color.White;
        public Color TitleBackgroundColour { get; set; } = Color.DarkOrange;
        /// <summary>The space between the buttons along the bottom of the form.</summary>
        public int ButtonBuffer { get; set; } = 8;
        SpriteFont titleFont;
        public SpriteFont TitleFont { get => titleFont ?? vxGUITheme.Fonts.FontTitle; set => titleFont = value; }
        public Vector2 PosOffset { get; set; }
        public bool DoTitleTextShadow { get; set; }
        public float TitleShadowAlpha { get; set; } = 0.5f;
        public Vector2 TitleShadowPadding { get; set; } = new Vector2(2);
        public Vector2 TitlePadding { get; set; } = new Vector2(8);
        public Rectangle TitleSpriteSheetRegion { get; set; }
        public float TitleAlpha { get; set; } = 1;
        public Vector2 TitleTextSize { get; set; }
        public Rectangle TitleBounds;
        public Vector2 TitlePosition;
        public Rectangle GUIBounds;
        public Rectangle FormBounds;

        /// <summary>Computes the form from the screen: a centred area with a margin.</summary>
        public virtual void SetBounds()
        {
            TitleTextSize = Font.MeasureString("A") * vxLayout.ScaleAvg;
            int marginX = Viewport.Width / 10, marginY = Viewport.Height / 10;
            GUIBounds = new Rectangle(marginX, marginY + (int)TitleTextSize.Y * 2, Viewport.Width - marginX * 2, Viewport.Height - marginY * 2 - (int)TitleTextSize.Y * 4);
            FormBounds = GUIBounds.GetBorder(8);
            TitlePosition = new Vector2(FormBounds.X, FormBounds.Y - TitleTextSize.Y - TitlePadding.Y * 2);
            TitleBounds = new Rectangle((int)TitlePosition.X, (int)TitlePosition.Y, FormBounds.Width, (int)(TitleTextSize.Y + TitlePadding.Y * 2));
        }

        /// <summary>Called once the dialog has put its buttons along the bottom of the form, for a theme that places them otherwise.</summary>
        public virtual void SetButtonPositions(vxDialogBase dialog) { }

        public override void Draw(object guiItem)
        {
            var dialog = (vxDialogBase)guiItem;
            DrawBox(FormBounds, Color.Black * 0.75f * dialog.TransitionAlpha);
            DrawBox(TitleBounds, TitleBackgroundColour * dialog.TransitionAlpha);
            SpriteBatch.DrawString(Font, dialog.Title, TitlePosition + TitlePadding, TitleTextColour * dialog.TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 1);
        }
    }

    /// <summary>Lays out a message box around its text.</summary>
    public class vxMessageBoxArtProvider : vxArtProviderBase
    {
        public Color TitleTextColour { get; set; } = Color.White;
        public Color TitleBackgroundColour { get; set; } = Color.DarkOrange;
        public bool DoTitleTextShadow { get; set; }
        public float TitleShadowAlpha { get; set; } = 0.5f;
        public Vector2 TitleShadowPadding { get; set; } = new Vector2(2);
        public Vector2 TitlePadding { get; set; } = new Vector2(8);
        public Rectangle TitleSpriteSheetRegion { get; set; }
        public float TitleAlpha { get; set; } = 1;
        public Vector2 TitleTextSize { get; set; }
        public Vector2 TextSize { get; set; }
        public Vector2 TextPosition { get; set; }
        public int ButtonBuffer { get; set; } = 16;
        public Rectangle TitleBounds;
        public Vector2 TitlePosition;
        public Rectangle FormBounds;

        public Vector2 GetTextSize(string text) => Font.MeasureString(text ?? "");

        SpriteFont titleFont;
        public SpriteFont TitleFont { get => titleFont ?? GetTitleFont(); set => titleFont = value; }
        public virtual SpriteFont GetTitleFont() => Font;

        public virtual void SetBounds() { }

        /// <summary>Sizes the box around the message, title above and buttons below it.</summary>
        internal void LayOut(vxMessageBox box)
        {
            TextSize = GetTextSize(box.Message) * vxLayout.ScaleAvg;
            TitleTextSize = GetTextSize(box.Title) * vxLayout.ScaleAvg;
            TextPosition = (Viewport.Bounds.Size.ToVector2() - TextSize) / 2;
            FormBounds = new Rectangle((int)(TextPosition.X - Padding.X), (int)(TextPosition.Y - Padding.Y),
                (int)(Math.Max(TextSize.X, DefaultWidth * 2) + Padding.X * 2), (int)(TextSize.Y + Padding.Y * 3 + box.OKButton.Height + ButtonBuffer));
            TitleBounds = new Rectangle(FormBounds.X, (int)(FormBounds.Y - TitleTextSize.Y - TitlePadding.Y * 2), FormBounds.Width, (int)(TitleTextSize.Y + TitlePadding.Y * 2));
            TitlePosition = TitleBounds.Location.ToVector2() + TitlePadding;
        }

        public virtual void DrawBackground(vxMessageBox box) => DrawBox(FormBounds, Color.Black * 0.8f * box.TransitionAlpha);

        public virtual void DrawTitle(vxMessageBox box)
        {
            DrawBox(TitleBounds, TitleBackgroundColour * box.TransitionAlpha);
            SpriteBatch.DrawString(TitleFont, box.Title, TitlePosition, TitleTextColour * box.TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 1);
        }

        public override void Draw(object guiItem)
        {
            var box = (vxMessageBox)guiItem;
            DrawBackground(box);
            DrawTitle(box);
            SpriteBatch.DrawString(Font, box.Message, TextPosition, Theme.Text.Color * box.TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 1);
        }
    }

    public class vxScrollBarArtProvider : vxArtProviderBase
    {
        public override void Draw(object guiItem)
        {
            var bar = (vxScrollBar)guiItem;
            Theme.SetState(bar);
            DrawBox(bar.Bounds, Theme.Background.Color * Opacity * Alpha);
        }
    }
}
