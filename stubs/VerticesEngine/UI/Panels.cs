// Stand-in for the VerticesEngine game engine: scroll panel splitters, slide-out tab pages, toolbars and sandbox item buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;

namespace VerticesEngine.UI.Controls
{
    /// <summary>A titled divider between the groups of a scroll panel.</summary>
    public partial class vxScrollPanelSpliter : vxGUIControlBaseClass
    {
        /// <summary>Draws a line under every splitter's title.</summary>
        public static bool DoUnderline { get; set; } = true;

        /// <summary>A full-width splitter takes a row of the panel to itself.</summary>
        public bool IsFullWidth { get; set; } = true;

        public vxScrollPanelSpliter(vxEngine engine, string text) : base(engine)
        {
            Text = text;
            Font = vxGUITheme.Fonts.FontSmall;
            Height = vxLayout.GetScaledHeight(32);
            Width = vxLayout.GetScaledWidth(200);
        }

        protected override void HandleInput() { }

        public override void Draw()
        {
            var position = Position + new Vector2(Padding.X, (Height - Font.LineSpacing * vxLayout.ScaleAvg) / 2);
            SpriteBatch.DrawString(Font, Text, position + Vector2.One * 2, Color.Black * 0.5f * TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
            SpriteBatch.DrawString(Font, Text, position, Color.White * TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
            if (DoUnderline)
                SpriteBatch.Draw(DefaultTexture, new Rectangle(Bounds.X, Bounds.Bottom - 2, Width, 2), Color.White * 0.75f * TransitionAlpha);
        }
    }

    /// <summary>
    /// A strip of pages on the right edge of the screen: each page has a tab; an open page slides
    /// out to the left of the strip's position, a closed one slides back off the screen.
    /// </summary>
    public partial class vxSlideTabControl : vxGUIControlBaseClass
    {
        public List<vxSlideTabPage> Pages { get; } = new List<vxSlideTabPage>();

        /// <summary>The pages are width wide and height tall; position is the top-left of an open page.</summary>
        public vxSlideTabControl(vxEngine engine, int width, int height, Vector2 position) : base(engine, new Rectangle((int)position.X, (int)position.Y, width, height)) { }

        public void AddItem(vxSlideTabPage page)
        {
            page.UIManager = UIManager;
            Pages.Add(page);
        }

        public void CloseAllTabs()
        {
            foreach (var page in Pages)
                page.Close();
        }

        protected override void HandleInput() { }

        /// <summary>Takes the cursor over the open page and the closed pages' tabs, not over the board where a closed page would stand.</summary>
        internal override Rectangle HitBounds => Pages.Select(p => p.IsOpen ? p.Bounds : p.TabBounds).Aggregate(Rectangle.Union);

        public override void Update()
        {
            UpdateFocus();
            int tabY = Bounds.Y;
            foreach (var page in Pages)
            {
                page.UIManager = UIManager;
                page.SlideOffset = MathHelper.Lerp(page.SlideOffset, page.IsOpen ? 0 : Width, 0.2f);
                page.Place(new Rectangle((int)(Position.X + page.SlideOffset), (int)Position.Y, Width, Height));
                page.TabBounds = new Rectangle(page.Bounds.X - page.TabWidth, tabY, page.TabWidth, page.TabHeight);
                tabY += page.TabHeight + 4;
                page.Update();
            }
        }

        public override void Draw()
        {
            foreach (var page in Pages)
                page.Draw();
        }
    }

    /// <summary>A page of a slide tab control: its tab toggles it open; its controls are laid out by the game inside it (relative to the page).</summary>
    public partial class vxSlideTabPage : vxGUIControlBaseClass
    {
        public vxSlideTabControl TabControl { get; }
        public List<vxGUIControlBaseClass> Items { get; } = new List<vxGUIControlBaseClass>();
        public bool IsOpen { get; private set; }
        public Rectangle TabBounds { get; internal set; }
        public int TabWidth { get; set; } = vxLayout.GetScaledSize(48);
        public int TabHeight { get; set; } = vxLayout.GetScaledSize(160);
        public float SlideOffset { get; internal set; }
        public vxTabPageTabArtProvider ArtProvider { get; set; } = vxGUITheme.ArtProviderForTabs;
        bool tabHasFocus;

        public bool TabHasFocus => tabHasFocus;

        public vxSlideTabPage(vxSlideTabControl tabControl, string title) : base(tabControl.Engine)
        {
            TabControl = tabControl;
            Text = title;
            SlideOffset = tabControl.Width;
            Font = vxGUITheme.Fonts.FontSmall;
        }

        /// <summary>Adds a control; its OriginalPosition is its place inside the page.</summary>
        public void AddItem(vxGUIControlBaseClass item)
        {
            item.UIManager = UIManager;
            Items.Add(item);
        }

        public void Open()
        {
            foreach (var page in TabControl.Pages)
                if (page != this)
                    page.IsOpen = false;
            IsOpen = true;
        }

        public void Close() => IsOpen = false;

        public override void Select()
        {
            if (IsOpen)
                Close();
            else
                Open();
            base.Select();
        }

        public override void Update()
        {
            bool over = CanTakeFocus && IsEnabled && IsVisible;
            tabHasFocus = over && TabBounds.Contains(vxInput.Cursor.ToPoint());
            HasFocus = over && Bounds.Contains(vxInput.Cursor.ToPoint());
            if (tabHasFocus && vxInput.IsNewMainInputUp())
                Select();
            bool couldTakeFocus = CanTakeFocus;
            CanTakeFocus = couldTakeFocus && IsEnabled && IsOpen;
            foreach (var item in Items.ToArray())
            {
                item.UIManager = UIManager;
                item.Position = Position + item.OriginalPosition;
                item.Update();
            }
            CanTakeFocus = couldTakeFocus;
        }

        public override void Draw()
        {
            ArtProvider.Draw(this);
            if (Bounds.X >= Viewport.Width)
                return;
            SpriteBatch.Draw(DefaultTexture, Bounds, Color.Black * 0.5f * TransitionAlpha);
            foreach (var item in Items)
                if (item.IsVisible)
                    item.DrawWithText();
        }
    }

    /// <summary>A button of a toolbar: an image from the theme's sprite sheet; its hover image shows while hovered or toggled on.</summary>
    public partial class vxToolbarButton : vxButtonImageControl
    {
        public vxToolbarButton(vxEngine engine, Rectangle mainSpriteSheetLocation, Rectangle hoverSpriteSheetLocation)
            : base(engine, Vector2.Zero, mainSpriteSheetLocation, hoverSpriteSheetLocation, true)
        {
            DrawHoverBackground = false;
        }
    }

    /// <summary>A row of buttons from its position, each Height square, updated and drawn together.</summary>
    public partial class vxToolbar : vxGUIControlBaseClass
    {
        public List<vxGUIControlBaseClass> ToolbarItems { get; } = new List<vxGUIControlBaseClass>();
        public int ItemPadding { get; set; } = 4;

        public vxToolbar(vxEngine engine, Vector2 position, int height) : base(engine, new Rectangle((int)position.X, (int)position.Y, 0, height)) { }

        public void AddItem(vxGUIControlBaseClass item)
        {
            item.UIManager = UIManager;
            item.Width = item.Height = Height;
            ToolbarItems.Add(item);
            Width = ToolbarItems.Sum(i => i.Width + ItemPadding);
        }

        protected override void HandleInput() { }

        public override void Update()
        {
            UpdateFocus();
            var position = Position;
            foreach (var item in ToolbarItems.ToArray())
            {
                item.UIManager = UIManager;
                item.Position = position;
                position.X += item.Width + ItemPadding;
                item.Update();
            }
        }

        public override void Draw()
        {
            foreach (var item in ToolbarItems)
                if (item.IsVisible)
                    item.DrawWithText();
        }

        public override void DrawToolTip()
        {
            foreach (var item in ToolbarItems)
                item.DrawToolTip();
        }
    }

    /// <summary>When a button raises Clicked: as the main input is released over it, or as it is pressed.</summary>
    public enum vxEnumClickType { Release, Press }

    /// <summary>
    /// A button of the sandbox's item toolbox. Clicked is raised on release or press (ClickType);
    /// with DisableTouchSelectOnScroll a touch that dragged (scrolled the toolbox) selects nothing.
    /// </summary>
    public partial class vxSandboxItemButton : vxGUIControlBaseClass
    {
        public vxEnumClickType ClickType { get; set; } = vxEnumClickType.Release;
        public bool DisableTouchSelectOnScroll { get; set; }

        public vxSandboxItemButton(vxEngine engine) : base(engine) { }

        /// <summary>Called when the button is clicked, once the game hooks it to Clicked.</summary>
        public virtual void OnButtonClicked(object sender, vxGuiItemClickEventArgs e) { }

        protected override void HandleInput()
        {
            if (!HasFocus || !IsEnabled)
                return;
            bool clicked = ClickType == vxEnumClickType.Press ? vxInput.IsNewMainInputDown() : vxInput.IsNewMainInputUp();
            if (clicked && DisableTouchSelectOnScroll && vxInput.TouchCollection.Count > 0 && vxInput.DragDistance.Length() > 10)
                clicked = false;
            if (clicked)
                Select();
        }
    }
}
