// Stand-in for the VerticesEngine game engine: buttons, panels, scroll panels and notifications.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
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

        public override void Draw() => ArtProvider.Draw(this);
    }

    /// <summary>A button that shows a region of the theme's sprite sheet.</summary>
    public class vxButtonImageControl : vxButtonControl
    {
        public Rectangle SpriteSheetRegion { get; set; }
        public Texture2D ButtonImage { get; set; }

        public vxButtonImageControl(Rectangle spriteSheetRegion, Vector2 position) : base("", position, spriteSheetRegion.Width, spriteSheetRegion.Height)
        {
            SpriteSheetRegion = spriteSheetRegion;
        }

        public override void Draw()
        {
            var texture = ButtonImage ?? vxGUITheme.SpriteSheet;
            SpriteBatch.Draw(texture, Bounds, ButtonImage != null ? (Rectangle?)null : SpriteSheetRegion, (HasFocus ? Color.White : Color.LightGray) * Alpha * TransitionAlpha);
        }
    }

    /// <summary>A rectangle of the screen that is drawn and can be clicked.</summary>
    public partial class vxPanel : vxGUIControlBaseClass
    {
        public List<vxGUIControlBaseClass> Items { get; } = new List<vxGUIControlBaseClass>();

        public vxPanel(Rectangle bounds) : base(bounds) { }
        public vxPanel(Vector2 position, int width, int height) : base(new Rectangle((int)position.X, (int)position.Y, width, height)) { }

        public virtual void AddItem(vxGUIControlBaseClass item)
        {
            item.UIManager = UIManager;
            Items.Add(item);
        }

        public override void Draw()
        {
            foreach (var item in Items)
                item.Draw();
        }
    }

    /// <summary>The bar of a scroll panel.</summary>
    public partial class vxScrollBar : vxGUIControlBaseClass
    {
        public vxScrollPanel ParentPanel { get; }
        public vxScrollBar(vxScrollPanel parent, Rectangle bounds) : base(bounds) { ParentPanel = parent; }

        /// <summary>How far the bar can travel (the content height beyond the panel).</summary>
        public float MaxTravel => ParentPanel.MaxScroll;

        /// <summary>The scroll offset of the panel.</summary>
        public float TravelPosition
        {
            get => ParentPanel.ScrollOffset;
            set => ParentPanel.ScrollOffset = MathHelper.Clamp(value, 0, MaxTravel);
        }
        public override void Draw() => vxGUITheme.ArtProviderForScrollBars.Draw(this);
    }

    /// <summary>A column of items that scrolls with the mouse wheel, a drag or the arrow keys.</summary>
    public partial class vxScrollPanel : vxPanel
    {
        public vxScrollBar ScrollBar { get; }
        public float ScrollOffset { get; set; }
        public int ItemPadding { get; set; } = 4;
        int previousWheel;

        public vxScrollPanel(Vector2 position, int width, int height) : base(position, width, height)
        {
            ScrollBar = new vxScrollBar(this, new Rectangle(Bounds.Right - 16, Bounds.Y, 16, height));
        }

        int ContentHeight => Items.Sum(i => i.Height + ItemPadding);
        internal float MaxScroll => Math.Max(0, ContentHeight - Height);

        /// <summary>Puts the items back at the top of the panel.</summary>
        public void ResetLayout()
        {
            ScrollOffset = 0;
            LayOutItems();
        }

        void LayOutItems()
        {
            float y = Bounds.Y - ScrollOffset;
            foreach (var item in Items)
            {
                item.UIManager = UIManager;
                item.Position = new Vector2(Bounds.X + ItemPadding, y);
                item.Width = Bounds.Width - ItemPadding * 2 - ScrollBar.Width;
                y += item.Height + ItemPadding;
            }
        }

        public override void AddItem(vxGUIControlBaseClass item)
        {
            base.AddItem(item);
            item.Index = Items.Count - 1;
        }

        public void Clear() => Items.Clear();

        public override void Update()
        {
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
            LayOutItems();
            foreach (var item in Items)
            {
                item.UpdateInternal(HasFocus && Bounds.Contains(vxInput.Cursor.ToPoint()) && item.Bounds.Contains(vxInput.Cursor.ToPoint()));
            }
            int barHeight = ContentHeight <= Height ? Height : Math.Max(16, Height * Height / ContentHeight);
            float share = ContentHeight <= Height ? 0 : ScrollOffset / (ContentHeight - Height);
            ScrollBar.Bounds = new Rectangle(Bounds.Right - ScrollBar.Width, (int)(Bounds.Y + share * (Height - barHeight)), ScrollBar.Width, barHeight);
        }

        public override void Draw()
        {
            SpriteBatch.Draw(DefaultTexture, Bounds, Color.Black * 0.25f * TransitionAlpha);
            var device = vxGraphics.GraphicsDevice;
            SpriteBatch.End();
            var scissor = device.ScissorRectangle;
            device.ScissorRectangle = Rectangle.Intersect(Bounds, device.Viewport.Bounds);
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, new RasterizerState { ScissorTestEnable = true });
            foreach (var item in Items)
                if (item.Bounds.Bottom >= Bounds.Top && item.Bounds.Top <= Bounds.Bottom)
                    item.Draw();
            SpriteBatch.End();
            device.ScissorRectangle = scissor;
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, RasterizerState.CullNone);
            ScrollBar.Draw();
        }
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
