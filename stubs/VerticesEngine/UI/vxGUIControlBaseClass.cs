// Stand-in for the VerticesEngine game engine: the base GUI control and its manager.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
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
        public Rectangle Bounds
        {
            get => bounds;
            set => bounds = value;
        }

        public Vector2 Position
        {
            get => new Vector2(bounds.X, bounds.Y);
            set => bounds = new Rectangle((int)value.X, (int)value.Y, bounds.Width, bounds.Height);
        }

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

        public virtual string Text { get; set; } = "";
        public SpriteFont Font { get; set; }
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
        public Vector2 ShadowOffset { get; set; } = new Vector2(2);
        public Color ShadowColour { get; set; } = Color.Black;
        public float ShadowTransparency { get; set; } = 0.5f;
        public vxGUIControlTheme Theme { get; set; } = new vxGUIControlTheme(new vxColourTheme(Color.DimGray, Color.DarkOrange), new vxColourTheme(Color.White));
        public vxGUIManager UIManager { get; internal set; }

        public event EventHandler<vxGuiItemClickEventArgs> Clicked;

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
            bounds = new Rectangle((int)position.X, (int)position.Y, 0, 0);
        }

        public vxGUIControlBaseClass(Rectangle bounds)
        {
            Font = vxGUITheme.Fonts.Size16;
            this.bounds = bounds;
        }

        public int GetScaledSize(float size) => vxLayout.GetScaledSize(size);

        public void SetLocalisedText(string key, string suffix = "")
        {
            Text = vxLocalizer.GetText(key) + suffix;
        }

        public void PlaySound(object key, float volume = 1, float pitch = 0)
        {
            vxAudioManager.PlaySound(this, key, volume, pitch);
        }

        /// <summary>Raises Clicked, as a click on the control does.</summary>
        public virtual void Select()
        {
            OnClicked();
        }

        protected virtual void OnClicked()
        {
            Clicked?.Invoke(this, new vxGuiItemClickEventArgs(this));
        }

        internal void UpdateInternal(bool canTakeFocus)
        {
            HasFocus = canTakeFocus && IsEnabled && IsVisible && Bounds.Contains(vxInput.Cursor.ToPoint());
            Update();
        }

        /// <summary>Called every frame; the default handles the input.</summary>
        public virtual void Update()
        {
            HandleInput();
        }

        protected virtual void HandleInput()
        {
            if (HasFocus && vxInput.IsNewMainInputUp())
                Select();
        }

        public virtual void Draw()
        {
            SpriteBatch.Draw(DefaultTexture, Bounds, Theme.Background.Color * Opacity * Alpha);
            if (!string.IsNullOrEmpty(Text))
                SpriteBatch.DrawString(Font, Text, Position + Padding, Theme.Text.Color * Opacity * Alpha);
        }
    }

    /// <summary>The controls of a screen: updated each frame and drawn in one sprite batch.</summary>
    public partial class vxGUIManager
    {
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

        public void Remove(vxGUIControlBaseClass item)
        {
            Items.Remove(item);
            item.UIManager = null;
        }

        public void Clear() => Items.Clear();

        /// <summary>Updates the controls; only the top one under the cursor takes the focus.</summary>
        public void Update(bool canTakeFocus = true)
        {
            bool focusTaken = !canTakeFocus;
            foreach (var item in Items.ToArray().Reverse())
            {
                bool over = !focusTaken && item.IsEnabled && item.IsVisible && item.Bounds.Contains(vxInput.Cursor.ToPoint());
                item.UpdateInternal(over);
                focusTaken |= over;
            }
        }

        public void Draw()
        {
            vxGraphics.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, RasterizerState.CullNone);
            foreach (var item in Items.ToArray())
                if (item.IsVisible)
                    item.Draw();
            vxGraphics.SpriteBatch.End();
        }
    }
}
