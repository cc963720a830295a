// Stand-in for the VerticesEngine game engine: the base GUI control and its manager.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;

namespace VerticesEngine.UI.Events
{
    public class vxGuiItemClickEventArgs : EventArgs
    {
        public vxGUIControlBaseClass GUIitem { get; }
        public vxGuiItemClickEventArgs(vxGUIControlBaseClass item) { GUIitem = item; }
    }
}

namespace VerticesEngine.UI
{
    /// <summary>
    /// A GUI control: bounds, text, focus under the cursor, and a Clicked event raised when the
    /// main input is released over it.
    /// </summary>
    public partial class vxGUIControlBaseClass
    {
        Rectangle bounds;
        Vector2 position;

        /// <summary>The area the control is drawn in and clicked in; art providers may set it apart from Position (around it, or padded).</summary>
        public Rectangle Bounds
        {
            get => bounds;
            set => bounds = value;
        }

        /// <summary>Where the control is; setting it moves Bounds there.</summary>
        public Vector2 Position
        {
            get => position;
            set
            {
                position = value;
                bounds = new Rectangle((int)value.X, (int)value.Y, bounds.Width, bounds.Height);
            }
        }

        /// <summary>Moves the control to the rectangle's place and gives it the rectangle's size.</summary>
        public void Place(Rectangle area)
        {
            Position = area.Location.ToVector2();
            Width = area.Width;
            Height = area.Height;
        }

        /// <summary>The position the control was made at; games ease controls away from it and back.</summary>
        public Vector2 OriginalPosition { get; set; }

        public int Width
        {
            get => bounds.Width;
            set => bounds.Width = value;
        }

        public int Height
        {
            get => bounds.Height;
            set => bounds.Height = value;
        }

        public vxEngine Engine { get; set; } = vxEngine.Instance;
        public virtual string Text { get; set; } = "";
        public SpriteFont Font { get; set; }
        public static vxFontPack Fonts => vxGUITheme.Fonts;
        public Vector2 Padding { get; set; } = new Vector2(4);
        public float Alpha { get; set; } = 1;
        public float Opacity { get; set; } = 1;
        public bool IsEnabled { get; set; } = true;
        public bool IsVisible { get; set; } = true;
        public bool HasFocus { get; protected set; }
        /// <summary>When true the control's TransitionAlpha follows its screen's transition.</summary>
        public bool FadesWithScreen { get; set; } = true;
        public int Index { get; set; }
        public string ToolTip { get; set; } = "";
        /// <summary>The tool tip's text; the theme's tool tip art provider draws it while the control has the focus.</summary>
        public string ToolTipText { get => ToolTip; set => ToolTip = value; }
        /// <summary>The tool tip's fade, eased up by the art provider and reset when the focus leaves.</summary>
        public float ToolTipAlpha { get; set; }
        public bool IsShadowVisible { get; set; }
        public Vector2 ShadowOffset { get; set; } = new Vector2(2);
        public Color ShadowColour { get; set; } = Color.Black;
        public float ShadowTransparency { get; set; } = 0.5f;
        public bool DoBorder { get; set; }
        public int BorderSize { get; set; } = 2;
        public Color BorderColour { get; set; } = Color.Black;
        public Rectangle BorderBounds => bounds.GetBorder(BorderSize);
        /// <summary>A togglable control flips ToggleState on each click.</summary>
        public bool IsTogglable { get; set; }
        public bool ToggleState { get; set; }
        public vxGUIControlTheme Theme { get; set; } = new vxGUIControlTheme(new vxColourTheme(Color.DimGray, Color.DarkOrange), new vxColourTheme(Color.White));
        public vxGUIManager UIManager { get; set; }

        public event EventHandler<vxGuiItemClickEventArgs> Clicked;
        /// <summary>Raised on the frame the cursor comes over the control.</summary>
        public event EventHandler<EventArgs> OnInitialHover;

        public Texture2D DefaultTexture => vxInternalAssets.Textures.Blank;
        public vxSpriteBatch SpriteBatch => vxGraphics.SpriteBatch;
        public static Viewport Viewport => vxGraphics.GraphicsDevice.Viewport;
        public float GetScalerAvg => vxLayout.ScaleAvg;

        /// <summary>The transition of the scene the control is on (1 when it is on none).</summary>
        public float TransitionAlpha => FadesWithScreen ? UIManager?.Alpha ?? 1 : 1;

        public vxGUIControlBaseClass() : this(Vector2.Zero) { }

        public vxGUIControlBaseClass(Vector2 position)
        {
            Font = vxGUITheme.Fonts.Size16;
            this.position = position;
            bounds = new Rectangle((int)position.X, (int)position.Y, 0, 0);
            OriginalPosition = position;
        }

        public vxGUIControlBaseClass(Rectangle bounds)
        {
            Font = vxGUITheme.Fonts.Size16;
            this.bounds = bounds;
            position = bounds.Location.ToVector2();
            OriginalPosition = position;
        }

        public vxGUIControlBaseClass(vxEngine engine) : this(Vector2.Zero) { Engine = engine; }
        public vxGUIControlBaseClass(vxEngine engine, Vector2 position) : this(position) { Engine = engine; }
        public vxGUIControlBaseClass(vxEngine engine, Rectangle bounds) : this(bounds) { Engine = engine; }

        public int GetScaledSize(float size) => vxLayout.GetScaledSize(size);

        /// <summary>The theme's colour for the control's state: disabled, toggled on (selected), hovered or normal.</summary>
        public Color GetStateColour(vxColourTheme theme) =>
            !IsEnabled ? theme.DisabledColour : IsInSelectedState ? theme.SelectedColour : HasFocus ? theme.HoverColour : theme.NormalColour;

        /// <summary>Where the control takes the cursor (its Bounds, and more for a control with an open list).</summary>
        internal virtual Rectangle HitBounds => Bounds;

        /// <summary>Whether the theme shows the control as selected (a togglable control that is on).</summary>
        internal virtual bool IsInSelectedState => IsTogglable && ToggleState;

        public void SetLocalisedText(string key, string suffix = "")
        {
            Text = vxLocalizer.GetText(key) + suffix;
        }

        /// <summary>Plays a sound by key, or a SoundEffect itself (the theme's GUI sounds).</summary>
        public void PlaySound(object key, float volume = 1, float pitch = 0)
        {
            if (key is SoundEffect effect)
                effect.Play(Math.Clamp(volume * vxAudioManager.SoundEffectVolume, 0, 1), Math.Clamp(pitch, -1, 1), 0);
            else if (key != null)
                vxAudioManager.PlaySound(this, key, volume, pitch);
        }

        /// <summary>Raises Clicked, as a click on the control does; a togglable control flips its state first.</summary>
        public virtual void Select()
        {
            if (IsTogglable)
                ToggleState = !ToggleState;
            OnClicked();
        }

        protected virtual void OnClicked()
        {
            Clicked?.Invoke(this, new vxGuiItemClickEventArgs(this));
        }

        /// <summary>Called when the screen is resized or a panel lays its items out again.</summary>
        public virtual void ResetLayout() { }

        /// <summary>False while a manager updates its controls without the focus; controls updated by their parents then take none either.</summary>
        internal static bool CanTakeFocus = true;
        bool focusSetByManager;
        bool hadFocus;

        internal void UpdateInternal(bool canTakeFocus)
        {
            HasFocus = canTakeFocus && IsEnabled && IsVisible && HitBounds.Contains(vxInput.Cursor.ToPoint());
            focusSetByManager = true;
            Update();
        }

        /// <summary>
        /// Called every frame; the default takes the focus (when no manager gave it) and handles
        /// the input.
        /// </summary>
        public virtual void Update()
        {
            UpdateFocus();
            // A control updated twice in a frame (by a screen and by its base screen) takes that frame's input once.
            if (inputFrame == vxTime.FrameCount)
                return;
            inputFrame = vxTime.FrameCount;
            HandleInput();
        }

        long inputFrame = -1;

        /// <summary>Takes the focus from the cursor when no manager gave it this frame; raises OnInitialHover.</summary>
        protected void UpdateFocus()
        {
            if (!focusSetByManager)
                HasFocus = CanTakeFocus && IsEnabled && IsVisible && HitBounds.Contains(vxInput.Cursor.ToPoint());
            focusSetByManager = false;
            if (HasFocus && !hadFocus)
                OnInitialHover?.Invoke(this, EventArgs.Empty);
            if (!HasFocus)
                ToolTipAlpha = 0;
            hadFocus = HasFocus;
        }

        protected virtual void HandleInput()
        {
            if (HasFocus && vxInput.IsNewMainInputUp())
                Select();
        }

        /// <summary>Draws the plain box and text of a control; a control whose game class draws itself gets nothing from here.</summary>
        public virtual void Draw()
        {
            if (IsDrawnByGame(GetType(), nameof(Draw)))
                return;
            SpriteBatch.Draw(DefaultTexture, Bounds, Theme.Background.Color * Opacity * Alpha);
            DrawText();
        }

        /// <summary>Draws the control's text; Draw calls it after the background.</summary>
        public virtual void DrawText()
        {
            if (!string.IsNullOrEmpty(Text))
                SpriteBatch.DrawString(Font, Text, Position + Padding, Theme.Text.Color * Opacity * Alpha);
        }

        static readonly Dictionary<(Type, string), bool> drawnByGame = new Dictionary<(Type, string), bool>();

        /// <summary>Whether the control's class overrides the drawing method outside the engine.</summary>
        static bool IsDrawnByGame(Type type, string method)
        {
            if (!drawnByGame.TryGetValue((type, method), out bool byGame))
                drawnByGame[(type, method)] = byGame = type.GetMethod(method, Type.EmptyTypes).DeclaringType.Assembly != typeof(vxGUIControlBaseClass).Assembly;
            return byGame;
        }

        /// <summary>
        /// Draws the control. A game control that splits its drawing into Draw and DrawText (both
        /// overridden by the game) gets its text drawn after it; others draw their text in Draw.
        /// </summary>
        internal void DrawWithText()
        {
            Draw();
            if (IsDrawnByGame(GetType(), nameof(DrawText)) && IsDrawnByGame(GetType(), nameof(Draw)))
                DrawText();
        }

        /// <summary>Draws the tool tip through the theme while the control has the focus.</summary>
        public virtual void DrawToolTip()
        {
            if (HasFocus && !string.IsNullOrEmpty(ToolTip))
                vxGUITheme.ArtProviderForToolTips.Draw(this);
        }
    }

    /// <summary>The controls of a screen: updated each frame and drawn in one sprite batch.</summary>
    public partial class vxGUIManager
    {
        public vxGUIManager() { }

        public vxGUIManager(vxEngine engine) { }

        public List<vxGUIControlBaseClass> Items { get; } = new List<vxGUIControlBaseClass>();
        public float Alpha { get; set; } = 1;
        public bool HasFocus => Items.Any(i => i.HasFocus);
        public vxGUIControlBaseClass FocusedItem => Items.LastOrDefault(i => i.HasFocus);

        public void Add(vxGUIControlBaseClass item)
        {
            item.UIManager = this;
            item.Index = Items.Count;
            Items.Add(item);
        }

        public void Add(IEnumerable<vxGUIControlBaseClass> items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void Remove(vxGUIControlBaseClass item)
        {
            Items.Remove(item);
            item.UIManager = null;
        }

        public void Clear() => Items.Clear();

        /// <summary>Updates the controls; only the top one under the cursor takes the focus, and none on a scene without the focus.</summary>
        public void Update(bool canTakeFocus = true)
        {
            canTakeFocus &= vxGUIControlBaseClass.CanTakeFocus;
            bool focusTaken = !canTakeFocus;
            bool couldTakeFocus = vxGUIControlBaseClass.CanTakeFocus;
            vxGUIControlBaseClass.CanTakeFocus = canTakeFocus;
            foreach (var item in Items.ToArray().Reverse())
            {
                bool over = !focusTaken && item.IsEnabled && item.IsVisible && item.HitBounds.Contains(vxInput.Cursor.ToPoint());
                item.UpdateInternal(over);
                focusTaken |= over;
            }
            vxGUIControlBaseClass.CanTakeFocus = couldTakeFocus;
        }

        public void Draw()
        {
            vxGraphics.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, RasterizerState.CullNone);
            foreach (var item in Items.ToArray())
                if (item.IsVisible)
                    item.DrawWithText();
            foreach (var item in Items.ToArray())
                if (item.IsVisible)
                    item.DrawToolTip();
            vxGraphics.SpriteBatch.End();
        }
    }
}
