// Stand-in for the VerticesEngine game engine: menu screens, dialogs and message boxes.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Input.Events;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;

namespace VerticesEngine.UI
{
    public enum vxEnumButtonTypes { None, OK, OKCancel, OKCancelApply }
}

namespace VerticesEngine.UI.Menus
{
    /// <summary>An entry of a menu; Selected is raised when it is chosen.</summary>
    public partial class vxMenuEntry : vxGUIControlBaseClass
    {
        /// <summary>The volume of the theme's hover sound as the selection moves between entries.</summary>
        public static float MenuHoverVolume { get; set; } = 0.3f;

        public vxMenuBaseScreen ParentScreen { get; }
        public Texture2D Texture { get; set; }
        /// <summary>The entry's icon on the theme's sprite sheet (empty for none).</summary>
        public Rectangle IconLocation { get; set; }
        /// <summary>The key the entry's text was localised from.</summary>
        public string LocalisationKey { get; set; }
        public event EventHandler<PlayerIndexEventArgs> Selected;

        public vxMenuEntry(vxMenuBaseScreen parentScreen, string text) : base(Vector2.Zero)
        {
            ParentScreen = parentScreen;
            LocalisationKey = text;
            Text = vxLocalizer.GetText(text);
            Font = vxGUITheme.ArtProviderForMenuScreenItems.Font;
            UpdateSize();
        }

        public vxMenuEntry(vxMenuBaseScreen parentScreen, string text, Rectangle iconLocation) : this(parentScreen, text)
        {
            IconLocation = iconLocation;
        }

        internal void UpdateSize()
        {
            var padding = vxGUITheme.ArtProviderForMenuScreenItems.Padding;
            var size = vxGUITheme.ArtProviderForMenuScreenItems.Font.MeasureString(Text) * vxLayout.Scale;
            Width = (int)(size.X + padding.X * 2);
            Height = (int)(size.Y + padding.Y * 2);
        }

        internal void SetFocus(bool hasFocus) => HasFocus = hasFocus;

        /// <summary>Chooses the entry, as Enter or a click on it does.</summary>
        public override void Select() => OnSelectEntry(ParentScreen.ControllingPlayer ?? PlayerIndex.One);

        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            PlaySound(vxGUITheme.SoundEffects.MenuConfirm, 0.3f);
            Selected?.Invoke(this, new PlayerIndexEventArgs(playerIndex));
        }

        public override void Draw() => vxGUITheme.ArtProviderForMenuScreenItems.Draw(this);
    }

    /// <summary>
    /// A menu: its title and entries, chosen with the arrows and Enter or the mouse; Escape
    /// calls OnCancel, which leaves the menu.
    /// </summary>
    public partial class vxMenuBaseScreen : vxBaseScene
    {
        /// <summary>The transition times of menus, in seconds.</summary>
        public static float MenuTransitionOnTime { get; set; } = 0.5f;
        public static float MenuTransitionOffTime { get; set; } = 0.5f;

        public string MenuTitle { get; set; }
        public List<vxMenuEntry> MenuEntries { get; } = new List<vxMenuEntry>();
        public int SelectedIndex { get; set; }
        public vxMenuScreenArtProvider ArtProvider { get; set; } = vxGUITheme.ArtProviderForMenuScreen;
        /// <summary>The loaded language's texts.</summary>
        public Localization.vxLanguagePack LanguagePack => vxLocalizer.Language;
        /// <summary>True for the game's main menu (its art provider lays it out apart).</summary>
        public virtual bool IsMainMenu => false;
        int previousSelectedIndex;

        public vxMenuBaseScreen(string menuTitle)
        {
            MenuTitle = vxLocalizer.GetText(menuTitle);
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(MenuTransitionOnTime);
            TransitionOffTime = TimeSpan.FromSeconds(MenuTransitionOffTime);
        }

        public void AddUIItem(vxGUIControlBaseClass item) => UIManager.Add(item);

        /// <summary>Adds a control; when fadesWithScreen is false it keeps its own alpha through transitions.</summary>
        public void AddUIItem(vxGUIControlBaseClass item, bool fadesWithScreen)
        {
            item.FadesWithScreen = fadesWithScreen;
            UIManager.Add(item);
        }

        protected override void HandleInput()
        {
            if (MenuEntries.Count == 0)
            {
                if (vxInput.IsNewMenuCancel())
                    OnCancel(ControllingPlayer ?? PlayerIndex.One);
                return;
            }
            if (vxInput.IsNewMainNavUp())
                SelectedIndex = (SelectedIndex + MenuEntries.Count - 1) % MenuEntries.Count;
            if (vxInput.IsNewMainNavDown())
                SelectedIndex = (SelectedIndex + 1) % MenuEntries.Count;
            if (vxInput.Cursor != vxInput.PreviousCursor || vxInput.IsNewMainInputDown())
            {
                int hover = MenuEntries.FindIndex(e => e.Bounds.Contains(vxInput.Cursor.ToPoint()));
                if (hover >= 0)
                    SelectedIndex = hover;
            }
            SelectedIndex = Math.Clamp(SelectedIndex, 0, MenuEntries.Count - 1);
            var player = ControllingPlayer ?? PlayerIndex.One;
            if (vxInput.IsNewKeyPress(Keys.Enter) || vxInput.IsNewButtonPressed(Buttons.A))
                MenuEntries[SelectedIndex].OnSelectEntry(player);
            else if (vxInput.IsNewMainInputUp() && MenuEntries[SelectedIndex].Bounds.Contains(vxInput.Cursor.ToPoint()) && !UIManager.HasFocus)
                MenuEntries[SelectedIndex].OnSelectEntry(player);
            else if (vxInput.IsNewMenuCancel())
                OnCancel(player);
        }

        public virtual void OnCancel(PlayerIndex playerIndex) => ExitScreen();

        /// <summary>For hooking to an entry's Selected event.</summary>
        public void OnCancel(object sender, PlayerIndexEventArgs e) => OnCancel(e.PlayerIndex);

        public override void Update()
        {
            UIManager.Alpha = TransitionAlpha;
            UIManager.Update(!otherScreenHasFocus);
            for (int i = 0; i < MenuEntries.Count; i++)
                MenuEntries[i].SetFocus(IsActive && i == SelectedIndex);
            if (SelectedIndex != previousSelectedIndex && IsActive && SelectedIndex >= 0 && SelectedIndex < MenuEntries.Count)
                MenuEntries[SelectedIndex].PlaySound(vxGUITheme.SoundEffects.MenuHover, vxMenuEntry.MenuHoverVolume);
            previousSelectedIndex = SelectedIndex;
        }

        public override void Draw()
        {
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, RasterizerState.CullNone);
            ArtProvider.Draw(this);
            foreach (var entry in MenuEntries)
                entry.DrawWithText();
            SpriteBatch.End();
            base.Draw();
        }
    }
}

namespace VerticesEngine.UI.Dialogs
{
    /// <summary>
    /// An item of a scroll panel: a clickable row. A second click soon after the first raises
    /// DoubleClicked; ThisSelect / UnSelect mark it as the chosen row. Drawn by the theme's file
    /// dialog item art provider when that is its art provider.
    /// </summary>
    public partial class vxScrollPanelItem : vxButtonControl
    {
        public Texture2D ButtonImage { get; set; }
        public event EventHandler<vxGuiItemClickEventArgs> DoubleClicked;
        DateTime lastClick = DateTime.MinValue;

        public vxScrollPanelItem(string text) : this(text, Vector2.Zero, null, 0) { }

        public vxScrollPanelItem(string text, Vector2 position, Texture2D buttonImage, int index) : base(text, position)
        {
            ButtonImage = buttonImage;
            Index = index;
            Height = vxLayout.GetScaledSize(64);
        }

        public vxScrollPanelItem(vxEngine engine, string text, Vector2 position) : this(text, position, null, 0) { Engine = engine; }

        public vxScrollPanelItem(vxEngine engine, string text, Vector2 position, Texture2D buttonImage, int index) : this(text, position, buttonImage, index) { Engine = engine; }

        public override void Select()
        {
            base.Select();
            var now = DateTime.Now;
            if ((now - lastClick).TotalSeconds < 0.4)
            {
                lastClick = DateTime.MinValue;
                DoubleClicked?.Invoke(this, new vxGuiItemClickEventArgs(this));
            }
            else
                lastClick = now;
        }

        /// <summary>True while the row is the chosen one.</summary>
        public bool IsItemSelected { get; set; }

        internal override bool IsInSelectedState => IsItemSelected || base.IsInSelectedState;

        /// <summary>Marks the row as the chosen one.</summary>
        public virtual void ThisSelect() => IsItemSelected = true;

        public virtual void UnSelect() => IsItemSelected = false;

        public override void Draw()
        {
            if (ArtProvider is vxFileDialoglItemArtProvider)
            {
                ArtProvider.Draw(this);
                return;
            }
            Theme.SetState(this);
            SpriteBatch.Draw(DefaultTexture, Bounds, Theme.Background.Color * TransitionAlpha);
            if (ButtonImage != null)
                SpriteBatch.Draw(ButtonImage, new Rectangle(Bounds.X + 4, Bounds.Y + 4, Bounds.Height - 8, Bounds.Height - 8), Color.White * TransitionAlpha);
            SpriteBatch.DrawString(Font, Text, Position + Padding + new Vector2(ButtonImage != null ? Bounds.Height : 0, 0), Theme.Text.Color * TransitionAlpha);
        }
    }

    /// <summary>
    /// A dialog: a form laid out by the theme's dialog art provider, its own GUI manager, and
    /// OK / Cancel / Apply buttons along the bottom.
    /// </summary>
    public partial class vxDialogBase : vxBaseScene
    {
        public string Title { get; set; }
        public vxEnumButtonTypes ButtonTypes { get; }
        public vxDialogArtProvider ArtProvider { get; set; } = vxGUITheme.ArtProviderForDialogs;
        public vxGUIManager InternalGUIManager { get; } = new vxGUIManager();
        public vxButtonControl OKButton { get; private set; }
        public vxButtonControl CancelButton { get; private set; }
        public vxButtonControl ApplyButton { get; private set; }
        public bool IsCustomButtonPosition { get; set; }
        public Rectangle Bounds => ArtProvider.FormBounds;
        public SpriteFont Font { get; set; } = vxGUITheme.Fonts.Font;

        /// <summary>The size of the dialog's content area.</summary>
        public Vector2 GetBoundarySize() => ArtProvider.GUIBounds.Size.ToVector2();

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        public vxDialogBase(string title, vxEnumButtonTypes buttonTypes = vxEnumButtonTypes.OKCancel)
        {
            Title = vxLocalizer.GetText(title);
            ButtonTypes = buttonTypes;
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.25);
            TransitionOffTime = TimeSpan.FromSeconds(0.25);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            ArtProvider.SetBounds();
            OKButton = new vxButtonControl("OK", Vector2.Zero);
            CancelButton = new vxButtonControl("Cancel", Vector2.Zero);
            ApplyButton = new vxButtonControl("Apply", Vector2.Zero);
            OKButton.Clicked += OnOKButtonClicked;
            CancelButton.Clicked += OnCancelButtonClicked;
            ApplyButton.Clicked += OnApplyButtonClicked;
            if (ButtonTypes != vxEnumButtonTypes.None)
                InternalGUIManager.Add(OKButton);
            if (ButtonTypes == vxEnumButtonTypes.OKCancel || ButtonTypes == vxEnumButtonTypes.OKCancelApply)
                InternalGUIManager.Add(CancelButton);
            if (ButtonTypes == vxEnumButtonTypes.OKCancelApply)
                InternalGUIManager.Add(ApplyButton);
            // Cancel, OK and Apply, from the bottom-right corner of the form leftwards.
            var form = ArtProvider.FormBounds;
            float x = form.Right - ArtProvider.ButtonBuffer;
            foreach (var button in new[] { CancelButton, OKButton, ApplyButton })
            {
                if (!InternalGUIManager.Items.Contains(button))
                    continue;
                x -= button.Width;
                button.Position = new Vector2(x, form.Bottom - button.Height - ArtProvider.ButtonBuffer);
                x -= ArtProvider.ButtonBuffer;
            }
            ArtProvider.SetButtonPositions(this);
        }

        public virtual void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {
            Accepted?.Invoke(this, new PlayerIndexEventArgs(ControllingPlayer ?? PlayerIndex.One));
            ExitScreen();
        }

        public virtual void OnCancelButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {
            Cancelled?.Invoke(this, new PlayerIndexEventArgs(ControllingPlayer ?? PlayerIndex.One));
            ExitScreen();
        }

        public virtual void OnApplyButtonClicked(object sender, vxGuiItemClickEventArgs e) { }

        protected override void HandleInput()
        {
            if (vxTextbox.HasTakenKeys)
                return;
            if (vxInput.IsNewKeyPress(Keys.Enter) && ButtonTypes != vxEnumButtonTypes.None)
                OnOKButtonClicked(this, new vxGuiItemClickEventArgs(OKButton));
            else if (vxInput.IsNewMenuCancel())
                OnCancelButtonClicked(this, new vxGuiItemClickEventArgs(CancelButton));
        }

        public override void Update()
        {
            InternalGUIManager.Alpha = TransitionAlpha;
            InternalGUIManager.Update(!otherScreenHasFocus && !IsExiting);
            UIManager.Alpha = TransitionAlpha;
            UIManager.Update(!otherScreenHasFocus && !IsExiting);
        }

        public override void Draw()
        {
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, RasterizerState.CullNone);
            SpriteBatch.Draw(DefaultTexture, vxGraphics.GraphicsDevice.Viewport.Bounds, Color.Black * 0.5f * TransitionAlpha);
            ArtProvider.Draw(this);
            SpriteBatch.End();
            InternalGUIManager.Draw();
            base.Draw();
        }

        protected Texture2D DefaultTexture => vxInternalAssets.Textures.Blank;
    }
}

namespace VerticesEngine.UI.MessageBoxs
{
    /// <summary>A message box: text, a title and OK (and Cancel) buttons; Accepted on OK or Enter.</summary>
    public partial class vxMessageBox : vxBaseScene
    {
        public string Message { get; set; }
        public string Title { get; set; }
        public vxEnumButtonTypes ButtonTypes { get; }
        public vxMessageBoxArtProvider ArtProvider { get; set; } = vxGUITheme.ArtProviderForMessageBoxes;
        public vxButtonControl OKButton { get; }
        public vxButtonControl CancelButton { get; }
        public bool IsCustomButtonPosition { get; set; }

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        public vxMessageBox(string message, string title, vxEnumButtonTypes buttonTypes = vxEnumButtonTypes.OKCancel)
        {
            Message = message;
            Title = title;
            ButtonTypes = buttonTypes;
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
            OKButton = new vxButtonControl("OK", Vector2.Zero);
            CancelButton = new vxButtonControl("Cancel", Vector2.Zero);
            OKButton.Clicked += OnOKButtonClicked;
            CancelButton.Clicked += (s, e) => Cancel();
        }

        /// <summary>OK (or Enter) accepts the box.</summary>
        public virtual void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e) => Accept();

        /// <summary>Adds a message box to the scene manager and returns it.</summary>
        public static vxMessageBox Show(string title, string message, vxEnumButtonTypes buttonTypes = vxEnumButtonTypes.OK)
        {
            var box = new vxMessageBox(message, title, buttonTypes);
            vxSceneManager.AddScene(box);
            return box;
        }

        public override void LoadContent()
        {
            base.LoadContent();
            ArtProvider.SetBounds();
            if (ButtonTypes != vxEnumButtonTypes.None)
                UIManager.Add(OKButton);
            if (ButtonTypes == vxEnumButtonTypes.OKCancel || ButtonTypes == vxEnumButtonTypes.OKCancelApply)
                UIManager.Add(CancelButton);
        }

        public void Accept()
        {
            Accepted?.Invoke(this, new PlayerIndexEventArgs(ControllingPlayer ?? PlayerIndex.One));
            ExitScreen();
        }

        public void Cancel()
        {
            Cancelled?.Invoke(this, new PlayerIndexEventArgs(ControllingPlayer ?? PlayerIndex.One));
            ExitScreen();
        }

        protected override void HandleInput()
        {
            if (vxTextbox.HasTakenKeys)
                return;
            if (vxInput.IsNewKeyPress(Keys.Enter) && ButtonTypes != vxEnumButtonTypes.None)
                OnOKButtonClicked(this, new vxGuiItemClickEventArgs(OKButton));
            else if (vxInput.IsNewMenuCancel() && ButtonTypes == vxEnumButtonTypes.None)
                OnOKButtonClicked(this, new vxGuiItemClickEventArgs(OKButton));
            else if (vxInput.IsNewMenuCancel())
                Cancel();
        }

        public override void Update()
        {
            ArtProvider.LayOut(this);
            if (!IsCustomButtonPosition)
            {
                var form = ArtProvider.FormBounds;
                CancelButton.Position = new Vector2(form.Right - CancelButton.Width - 8, form.Bottom - CancelButton.Height - 8);
                OKButton.Position = new Vector2((ButtonTypes == vxEnumButtonTypes.OK ? form.Right : CancelButton.Position.X) - OKButton.Width - 8, form.Bottom - OKButton.Height - 8);
            }
            UIManager.Alpha = TransitionAlpha;
            UIManager.Update(!otherScreenHasFocus && !IsExiting);
        }

        public override void Draw()
        {
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, RasterizerState.CullNone);
            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, vxGraphics.GraphicsDevice.Viewport.Bounds, Color.Black * 0.5f * TransitionAlpha);
            ArtProvider.Draw(this);
            SpriteBatch.End();
            base.Draw();
        }
    }
}
