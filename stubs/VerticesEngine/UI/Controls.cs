// Stand-in for the VerticesEngine game engine: buttons, panels, scroll panels and notifications.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Themes;

namespace VerticesEngine.UI.Controls
{
    /// <summary>A button with (localised) text, drawn by the theme's button art provider.</summary>
    public partial class vxButtonControl : vxGUIControlBaseClass
    {
        public static int DefaultWidth => vxGUITheme.ArtProviderForButtons.DefaultWidth;
        public static int DefaultHeight => vxGUITheme.ArtProviderForButtons.DefaultHeight;

        public bool UseDefaultWidth { get; set; } = true;
        public vxArtProviderBase ArtProvider { get; set; } = vxGUITheme.ArtProviderForButtons;

        public vxButtonControl(string text, Vector2 position) : this(text, position, 0, 0) { }

        public vxButtonControl(string text, Vector2 position, int width, int height) : base(position)
        {
            Text = vxLocalizer.GetText(text);
            Font = vxGUITheme.ArtProviderForButtons.Font;
            var size = Font.MeasureString(Text) * vxLayout.ScaleAvg;
            Width = width > 0 ? width : Math.Max(DefaultWidth, (int)(size.X + Padding.X * 4));
            Height = height > 0 ? height : Math.Max(DefaultHeight, (int)(size.Y + Padding.Y * 2));
            UseDefaultWidth = width <= 0;
        }

        public vxButtonControl(vxEngine engine, string text, Vector2 position) : this(text, position) { Engine = engine; }

        public vxButtonControl(vxEngine engine, string text, Vector2 position, int width, int height) : this(text, position, width, height) { Engine = engine; }

        public override void Draw() => ArtProvider.Draw(this);
    }

    /// <summary>
    /// A button that shows a region of the theme's sprite sheet (or its own textures): the hover
    /// region while the cursor is over it or while it is toggled on.
    /// </summary>
    public class vxButtonImageControl : vxButtonControl
    {
        public Rectangle MainSpriteSheetLocation { get; set; }
        public Rectangle HoverSpriteSheetLocation { get; set; }
        public Rectangle SpriteSheetRegion
        {
            get => MainSpriteSheetLocation;
            set => MainSpriteSheetLocation = HoverSpriteSheetLocation = value;
        }
        public Texture2D ButtonImage { get; set; }
        public Texture2D HoverButtonImage { get; set; }
        /// <summary>Draws a faint box behind the image while the cursor is over it.</summary>
        public bool DrawHoverBackground { get; set; } = true;

        public vxButtonImageControl(Rectangle spriteSheetRegion, Vector2 position) : base("", position, spriteSheetRegion.Width, spriteSheetRegion.Height)
        {
            SpriteSheetRegion = spriteSheetRegion;
        }

        public vxButtonImageControl(vxEngine engine, Vector2 position, Rectangle spriteSheetRegion) : this(spriteSheetRegion, position) { Engine = engine; }

        /// <summary>With useSpriteSheet false the regions are still kept, but nothing is drawn until a texture is set.</summary>
        public vxButtonImageControl(vxEngine engine, Vector2 position, Rectangle mainSpriteSheetLocation, Rectangle hoverSpriteSheetLocation, bool useSpriteSheet = true)
            : this(mainSpriteSheetLocation, position)
        {
            Engine = engine;
            HoverSpriteSheetLocation = hoverSpriteSheetLocation;
        }

        public vxButtonImageControl(vxEngine engine, Vector2 position, Texture2D buttonImage)
            : this(engine, position, buttonImage, buttonImage, buttonImage?.Width ?? 0, buttonImage?.Height ?? 0) { }

        public vxButtonImageControl(vxEngine engine, Vector2 position, Texture2D buttonImage, Texture2D hoverButtonImage)
            : this(engine, position, buttonImage, hoverButtonImage, buttonImage?.Width ?? 0, buttonImage?.Height ?? 0) { }

        public vxButtonImageControl(vxEngine engine, Vector2 position, Texture2D buttonImage, Texture2D hoverButtonImage, int width, int height)
            : base(engine, "", position, Math.Max(1, width), Math.Max(1, height))
        {
            ButtonImage = buttonImage;
            HoverButtonImage = hoverButtonImage ?? buttonImage;
        }

        public override void Draw()
        {
            bool isHover = (HasFocus && IsEnabled) || (IsTogglable && ToggleState);
            float alpha = Alpha * Opacity * TransitionAlpha * (IsEnabled ? 1 : 0.5f);
            if (DrawHoverBackground && HasFocus && IsEnabled)
                SpriteBatch.Draw(DefaultTexture, Bounds, Color.White * 0.15f * alpha);
            if (DoBorder)
                DrawImage(BorderBounds, isHover, BorderColour * alpha);
            if (IsShadowVisible)
                DrawImage(new Rectangle(Bounds.Location + ShadowOffset.ToPoint(), Bounds.Size), isHover, ShadowColour * ShadowTransparency * alpha);
            DrawImage(Bounds, isHover, (ButtonImage != null || isHover ? Color.White : Color.LightGray) * alpha);
        }

        void DrawImage(Rectangle bounds, bool isHover, Color color)
        {
            var texture = isHover ? HoverButtonImage ?? ButtonImage : ButtonImage;
            if (texture != null)
                SpriteBatch.Draw(texture, bounds, color);
            else
                SpriteBatch.Draw(vxGUITheme.SpriteSheet, bounds, isHover ? HoverSpriteSheetLocation : MainSpriteSheetLocation, color);
        }
    }

    /// <summary>A rectangle of the screen that is drawn, can be clicked and holds child controls.</summary>
    public partial class vxPanel : vxGUIControlBaseClass
    {
        public List<vxGUIControlBaseClass> Items { get; } = new List<vxGUIControlBaseClass>();
        public bool DrawBackground { get; set; }
        public Texture2D BackgroundTexture { get; set; }
        public Rectangle SpriteSheetRegion { get; set; }

        public vxPanel(Rectangle bounds) : base(bounds) { }
        public vxPanel(Vector2 position, int width, int height) : base(new Rectangle((int)position.X, (int)position.Y, width, height)) { }
        public vxPanel(vxEngine engine, Rectangle bounds) : this(bounds) { Engine = engine; }
        public vxPanel(vxEngine engine, Vector2 position, int width, int height) : this(position, width, height) { Engine = engine; }

        public virtual void AddItem(vxGUIControlBaseClass item)
        {
            item.UIManager = UIManager;
            Items.Add(item);
        }

        public override void Update()
        {
            base.Update();
            foreach (var item in Items.ToArray())
            {
                item.UIManager = UIManager;
                item.Update();
            }
        }

        public override void Draw()
        {
            if (DrawBackground)
            {
                if (BackgroundTexture != null)
                    SpriteBatch.Draw(BackgroundTexture, Bounds, Color.White * Opacity * TransitionAlpha);
                else if (SpriteSheetRegion != Rectangle.Empty)
                    SpriteBatch.Draw(vxGUITheme.SpriteSheet, Bounds, SpriteSheetRegion, Theme.Background.Color * Opacity * TransitionAlpha);
                else
                    SpriteBatch.Draw(DefaultTexture, Bounds, Theme.Background.Color * Opacity * TransitionAlpha);
            }
            DrawItems();
        }

        public virtual void DrawItems()
        {
            foreach (var item in Items)
                if (item.IsVisible)
                    item.DrawWithText();
        }
    }

    /// <summary>The bar of a scroll panel.</summary>
    public partial class vxScrollBar : vxGUIControlBaseClass
    {
        public static int DefaultWidth { get; set; } = 16;
        /// <summary>The normal colour of the theme's scroll bars.</summary>
        public static Color NormalColor
        {
            get => vxGUITheme.ArtProviderForScrollBars.Theme.Background.NormalColour;
            set => vxGUITheme.ArtProviderForScrollBars.Theme.Background.NormalColour = value;
        }

        public vxScrollPanel ParentPanel { get; }
        public vxScrollBarArtProvider ArtProvider { get; set; } = vxGUITheme.ArtProviderForScrollBars;
        public vxScrollBar(vxScrollPanel parent, Rectangle bounds) : base(bounds) { ParentPanel = parent; }

        /// <summary>How far the bar can travel (the content height beyond the panel).</summary>
        public float MaxTravel => ParentPanel.MaxScroll;

        /// <summary>The height of the panel's whole content.</summary>
        public int ScrollLength => Math.Max(ParentPanel.Height, ParentPanel.ContentHeight);

        /// <summary>The scroll offset of the panel.</summary>
        public float TravelPosition
        {
            get => ParentPanel.ScrollOffset;
            set => ParentPanel.ScrollOffset = MathHelper.Clamp(value, 0, MaxTravel);
        }
        public override void Draw() => ArtProvider.Draw(this);
    }

    /// <summary>
    /// A column of rows that scrolls with the mouse wheel, a drag or the arrow keys; drawn by the
    /// theme's scroll panel art provider. Each item's OriginalPosition is its place inside the
    /// panel: AddItem and ResetLayout stack rows (scroll panel items and full-width splitters)
    /// and flow narrower items side by side; a game may also place them itself and call
    /// SetScrollLength.
    /// </summary>
    public partial class vxScrollPanel : vxPanel
    {
        public vxScrollBar ScrollBar { get; }
        public float ScrollOffset { get; set; }
        public int ItemPadding { get; set; } = 4;
        public vxScrollPanelArtProvider ArtProvider { get; set; } = vxGUITheme.ArtProviderForScrollPanel;
        int previousWheel;
        Vector2 nextPosition;
        int rowHeight;
        int scrollLength;

        public vxScrollPanel(Vector2 position, int width, int height) : base(position, width, height)
        {
            ScrollBar = new vxScrollBar(this, new Rectangle(Bounds.Right - vxScrollBar.DefaultWidth, Bounds.Y, vxScrollBar.DefaultWidth, height));
            nextPosition = new Vector2(ItemPadding);
        }

        public vxScrollPanel(vxEngine engine, Vector2 position, int width, int height) : this(position, width, height) { Engine = engine; }

        internal int ContentHeight => scrollLength;
        internal float MaxScroll => Math.Max(0, scrollLength - Height);
        int InnerWidth => Bounds.Width - ItemPadding * 2 - ScrollBar.Width;

        static bool IsRow(vxGUIControlBaseClass item) => item is vxScrollPanelSpliter spliter ? spliter.IsFullWidth : item is vxScrollPanelItem || item is vxPropertyGroup;

        void PlaceItem(vxGUIControlBaseClass item)
        {
            if (IsRow(item))
                item.Width = InnerWidth;
            if (nextPosition.X > ItemPadding && (IsRow(item) || nextPosition.X + item.Width > ItemPadding + InnerWidth))
                nextPosition = new Vector2(ItemPadding, nextPosition.Y + rowHeight + ItemPadding);
            if (nextPosition.X <= ItemPadding)
                rowHeight = 0;
            item.OriginalPosition = nextPosition;
            item.Position = Position + nextPosition - new Vector2(0, ScrollOffset);
            rowHeight = Math.Max(rowHeight, item.Height);
            nextPosition.X += item.Width + ItemPadding;
            if (IsRow(item))
                nextPosition = new Vector2(ItemPadding, nextPosition.Y + rowHeight + ItemPadding);
        }

        /// <summary>Lays the (visible) items out again from the top and scrolls back up.</summary>
        public override void ResetLayout()
        {
            ScrollOffset = 0;
            nextPosition = new Vector2(ItemPadding);
            rowHeight = 0;
            foreach (var item in Items)
            {
                item.ResetLayout();
                if (item.IsVisible)
                    PlaceItem(item);
            }
            SetScrollLength();
        }

        /// <summary>Measures the content from the items' places in the panel.</summary>
        public void SetScrollLength()
        {
            scrollLength = 0;
            foreach (var item in Items)
                if (item.IsVisible)
                    scrollLength = Math.Max(scrollLength, (int)item.OriginalPosition.Y + item.Height + ItemPadding);
            ScrollOffset = MathHelper.Clamp(ScrollOffset, 0, MaxScroll);
        }

        /// <summary>Scrolls to the offset (0 is the top).</summary>
        public void OnPanelScroll(float offset) => ScrollOffset = MathHelper.Clamp(offset, 0, MaxScroll);

        public override void AddItem(vxGUIControlBaseClass item)
        {
            base.AddItem(item);
            item.Index = Items.Count - 1;
            PlaceItem(item);
            SetScrollLength();
        }

        public void Clear()
        {
            Items.Clear();
            ResetLayout();
        }

        public override void Update()
        {
            UpdateFocus();
            int wheel = vxInput.MouseState.ScrollWheelValue;
            if (HasFocus)
            {
                ScrollOffset -= (wheel - previousWheel) / 4f;
                if (vxInput.IsMainInputDown())
                    ScrollOffset -= vxInput.Cursor.Y - vxInput.PreviousCursor.Y;
                if (vxInput.IsKeyDown(Keys.Down)) ScrollOffset += 8;
                if (vxInput.IsKeyDown(Keys.Up)) ScrollOffset -= 8;
            }
            previousWheel = wheel;
            ScrollOffset = MathHelper.Clamp(ScrollOffset, 0, MaxScroll);
            bool couldTakeFocus = CanTakeFocus;
            CanTakeFocus = couldTakeFocus && HasFocus;
            foreach (var item in Items.ToArray())
            {
                item.UIManager = UIManager;
                item.Position = Position + item.OriginalPosition - new Vector2(0, ScrollOffset);
                if (item.IsVisible)
                    item.UpdateInternal(HasFocus && item.Bounds.Contains(vxInput.Cursor.ToPoint()));
            }
            CanTakeFocus = couldTakeFocus;
            int barHeight = scrollLength <= Height ? Height : Math.Max(16, Height * Height / scrollLength);
            float share = scrollLength <= Height ? 0 : ScrollOffset / (scrollLength - Height);
            ScrollBar.Bounds = new Rectangle(Bounds.Right - ScrollBar.Width, (int)(Bounds.Y + share * (Height - barHeight)), ScrollBar.Width, barHeight);
        }

        public override void Draw() => ArtProvider.Draw(this);
    }

    /// <summary>A short message shown at the top (or bottom) of the screen for a few seconds.</summary>
    public class vxNotification
    {
        public string Text { get; }
        public Color Colour { get; }
        public float Life { get; internal set; } = 3;

        public vxNotification(string text, Color colour)
        {
            Text = text;
            Colour = colour;
        }

        public static void Show(string key, Color colour) => vxNotificationManager.Add(new vxNotification(vxLocalizer.GetText(key), colour));
    }
}

namespace VerticesEngine
{
    using VerticesEngine.UI;
    using VerticesEngine.UI.Controls;

    public static class vxNotificationManager
    {
        public class Config
        {
            public bool IsOnBottom { get; set; } = true;
        }

        public static Config Configs { get; } = new Config();
        public static List<vxNotification> Notifications { get; } = new List<vxNotification>();

        public static void Add(vxNotification notification)
        {
            lock (Notifications)
                Notifications.Add(notification);
            vxConsole.WriteLine("Notification: " + notification.Text);
        }

        public static void Show(string text, Color colour, object icon = null) => Add(new vxNotification(text, colour));

        internal static void Update()
        {
            lock (Notifications)
            {
                foreach (var notification in Notifications)
                    notification.Life -= vxTime.DeltaTime;
                Notifications.RemoveAll(n => n.Life <= 0);
            }
        }

        internal static void Draw()
        {
            lock (Notifications)
                if (Notifications.Count == 0)
                    return;
            var font = UI.Themes.vxGUITheme.Fonts.Size16;
            var batch = Graphics.vxGraphics.SpriteBatch;
            batch.Begin();
            float y = Configs.IsOnBottom ? vxScreen.Height - 8 : 8;
            vxNotification[] shown;
            lock (Notifications)
                shown = Notifications.ToArray();
            foreach (var notification in shown)
            {
                var size = font.MeasureString(notification.Text) * vxLayout.ScaleAvg + new Vector2(16);
                if (Configs.IsOnBottom) y -= size.Y;
                var box = new Rectangle((int)(vxScreen.Width / 2 - size.X / 2), (int)y, (int)size.X, (int)size.Y);
                float alpha = Math.Min(1, notification.Life);
                batch.Draw(vxInternalAssets.Textures.Blank, box, notification.Colour * alpha);
                batch.DrawString(font, notification.Text, box.Location.ToVector2() + new Vector2(8), Color.White * alpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
                y += Configs.IsOnBottom ? -4 : size.Y + 4;
            }
            batch.End();
        }
    }
}
