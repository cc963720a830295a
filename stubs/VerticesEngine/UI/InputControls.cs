// Stand-in for the VerticesEngine game engine: text boxes, spinners, combo boxes, sliders and toggle image buttons.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using VerticesEngine.Input;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;

namespace VerticesEngine.UI.Controls
{
    /// <summary>
    /// A box that takes typed text once clicked: characters come from the game window's
    /// TextInput, Backspace/Delete/arrows/Home/End edit, Enter (single line) or Escape or a click
    /// elsewhere ends the editing.
    /// </summary>
    public partial class vxTextbox : vxGUIControlBaseClass
    {
        static vxTextbox editing;
        static GameWindow hookedWindow;
        static long keysTakenFrame = -1;

        /// <summary>True while a text box takes the keyboard, and on the frame its Enter or Escape ended that; dialogs then leave those keys alone.</summary>
        internal static bool HasTakenKeys => editing != null || keysTakenFrame == vxTime.FrameCount;

        /// <summary>The prompt title and description (for an on-screen keyboard).</summary>
        public string Title { get; set; }
        public string Description { get; set; }
        public bool IsMultiLine { get; set; }
        public bool IsBackgroundTransparent { get; set; }
        /// <summary>True while the box takes the keyboard.</summary>
        public bool IsSelected { get; private set; }
        public int CaretIndex { get; set; }
        public float CaretAlpha { get; private set; }
        public Vector2 TextPositionOffset { get; set; }
        public vxTextboxArtProvider ArtProvider { get; set; } = vxGUITheme.ArtProviderForTextboxes;

        public event EventHandler<EventArgs> TextChanged;

        public vxTextbox(vxEngine engine, string text, Vector2 position, string title = "", string description = "") : base(engine, position)
        {
            Text = text ?? "";
            Title = title;
            Description = description;
            Font = ArtProvider.Font;
            Width = vxLayout.GetScaledSize(ArtProvider.DefaultWidth);
            Height = vxLayout.GetScaledSize(ArtProvider.DefaultHeight);
            CaretIndex = Text.Length;
        }

        /// <summary>The first character shown, so that the caret stays inside the box.</summary>
        public int DisplayTextStart
        {
            get
            {
                if (IsMultiLine)
                    return 0;
                int start = 0;
                int caret = Math.Min(CaretIndex, Text.Length);
                while (start < caret && vxLayout.GetScaledWidth(Font.MeasureString(Text.Substring(start, caret - start)).X) > Width - Padding.X * 2)
                    start++;
                return start;
            }
        }

        /// <summary>The text from DisplayTextStart on (wrapped to the width when multi-line).</summary>
        public string DisplayText => IsMultiLine ? Font.WrapString(Text, Width, vxLayout.ScaleAvg) : Text.Substring(Math.Min(DisplayTextStart, Text.Length));

        public Vector2 CaretPosition
        {
            get
            {
                int start = DisplayTextStart, caret = Math.Min(CaretIndex, Text.Length);
                string before = Text.Substring(start, Math.Max(0, caret - start));
                if (IsMultiLine)
                {
                    var lines = Font.WrapString(before, Width, vxLayout.ScaleAvg).Split('\n');
                    var last = lines[lines.Length - 1];
                    return Position + TextPositionOffset + new Vector2(Font.MeasureString(last).X, Font.LineSpacing * (lines.Length - 1)) * vxLayout.ScaleAvg;
                }
                return Position + TextPositionOffset + new Vector2(Font.MeasureString(before).X * vxLayout.ScaleAvg, 0);
            }
        }

        public void SelectTextbox()
        {
            var window = vxEngine.Instance?.Game?.Window;
            if (window != null && window != hookedWindow)
            {
                window.TextInput += (s, e) => editing?.OnTextInput(e.Character);
                hookedWindow = window;
            }
            if (editing != null && editing != this)
                editing.Deselect();
            editing = this;
            IsSelected = true;
            CaretIndex = Text.Length;
        }

        public void Deselect()
        {
            IsSelected = false;
            if (editing == this)
                editing = null;
        }

        void SetText(string text, int caret)
        {
            Text = text;
            CaretIndex = Math.Clamp(caret, 0, Text.Length);
            TextChanged?.Invoke(this, EventArgs.Empty);
        }

        void OnTextInput(char character)
        {
            // Characters the font cannot draw are left out.
            if (!IsSelected || !IsEnabled || char.IsControl(character) || (Font.DefaultCharacter == null && !Font.Characters.Contains(character)))
                return;
            int caret = Math.Min(CaretIndex, Text.Length);
            SetText(Text.Insert(caret, character.ToString()), caret + 1);
        }

        protected override void HandleInput()
        {
            if (vxInput.IsNewMainInputDown())
            {
                if (HasFocus && IsEnabled)
                    SelectTextbox();
                else if (IsSelected)
                    Deselect();
            }
            if (!IsSelected)
                return;
            if (!IsEnabled || vxInput.IsNewKeyPress(Keys.Escape) || (!IsMultiLine && vxInput.IsNewKeyPress(Keys.Enter)))
            {
                keysTakenFrame = vxTime.FrameCount;
                Deselect();
                return;
            }
            int caret = Math.Min(CaretIndex, Text.Length);
            if (IsMultiLine && vxInput.IsNewKeyPress(Keys.Enter))
                SetText(Text.Insert(caret, "\n"), caret + 1);
            if (vxInput.IsNewKeyPress(Keys.Back) && caret > 0)
                SetText(Text.Remove(caret - 1, 1), caret - 1);
            if (vxInput.IsNewKeyPress(Keys.Delete) && caret < Text.Length)
                SetText(Text.Remove(caret, 1), caret);
            if (vxInput.IsNewKeyPress(Keys.Left))
                CaretIndex = Math.Max(0, caret - 1);
            if (vxInput.IsNewKeyPress(Keys.Right))
                CaretIndex = Math.Min(Text.Length, caret + 1);
            if (vxInput.IsNewKeyPress(Keys.Home))
                CaretIndex = 0;
            if (vxInput.IsNewKeyPress(Keys.End))
                CaretIndex = Text.Length;
        }

        public override void Update()
        {
            base.Update();
            // The caret blinks twice a second while the box takes the keyboard.
            CaretAlpha = IsSelected ? (DateTime.Now.Millisecond < 500 ? 1 : 0) * TransitionAlpha : 0;
        }

        internal override bool IsInSelectedState => IsSelected;

        public override void Draw() => ArtProvider.Draw(this);
    }

    /// <summary>A number with a back and a forward arrow button; Left/Right keys step it while the cursor is over it.</summary>
    public partial class vxSpinnerControl : vxGUIControlBaseClass
    {
        int value;
        public int Value
        {
            get => value;
            set
            {
                int clamped = Math.Clamp(value, MinValue, MaxValue);
                if (clamped == this.value)
                    return;
                this.value = clamped;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public int MinValue { get; set; } = int.MinValue;
        public int MaxValue { get; set; } = int.MaxValue;
        public int Step { get; set; }
        public vxButtonImageControl BackButton { get; }
        public vxButtonImageControl ForwardButton { get; }

        public event EventHandler<EventArgs> ValueChanged;

        /// <summary>The arrows are height square at either end of a width-wide field.</summary>
        public vxSpinnerControl(vxEngine engine, int value, Vector2 position, int height, int width, int step, Rectangle backSpriteLocation, Rectangle forwardSpriteLocation)
            : base(engine, new Rectangle((int)position.X, (int)position.Y, width + height * 2, height))
        {
            this.value = value;
            Step = step;
            Font = vxGUITheme.Fonts.Font;
            BackButton = new vxButtonImageControl(engine, position, backSpriteLocation, backSpriteLocation, true) { Width = height, Height = height };
            ForwardButton = new vxButtonImageControl(engine, position, forwardSpriteLocation, forwardSpriteLocation, true) { Width = height, Height = height };
            BackButton.Clicked += (s, e) => Value -= Step;
            ForwardButton.Clicked += (s, e) => Value += Step;
        }

        public override void Update()
        {
            BackButton.Position = Position;
            ForwardButton.Position = new Vector2(Bounds.Right - ForwardButton.Width, Position.Y);
            BackButton.IsEnabled = ForwardButton.IsEnabled = IsEnabled;
            base.Update();
            BackButton.UIManager = ForwardButton.UIManager = UIManager;
            BackButton.Update();
            ForwardButton.Update();
        }

        protected override void HandleInput()
        {
            if (!HasFocus)
                return;
            if (vxInput.IsNewMainNavLeft())
                Value -= Step;
            if (vxInput.IsNewMainNavRight())
                Value += Step;
        }

        public override void Draw()
        {
            BackButton.Draw();
            ForwardButton.Draw();
            string text = value.ToString();
            var centre = Bounds.Center.ToVector2();
            var origin = Font.MeasureString(text) / 2;
            if (IsShadowVisible)
                SpriteBatch.DrawString(Font, text, centre + ShadowOffset, ShadowColour * ShadowTransparency * TransitionAlpha, 0, origin, vxLayout.ScaleAvg, SpriteEffects.None, 0);
            SpriteBatch.DrawString(Font, text, centre, Color.White * (IsEnabled ? 1 : 0.5f) * TransitionAlpha, 0, origin, vxLayout.ScaleAvg, SpriteEffects.None, 0);
        }
    }

    /// <summary>An entry of a combo box's list.</summary>
    public class vxComboBoxItem : vxButtonControl
    {
        public vxComboBoxItem(vxEngine engine, string text, int index) : base(engine, text, Vector2.Zero)
        {
            Index = index;
        }
    }

    /// <summary>
    /// Shows the selected entry; a click opens the list below it and a click on an entry selects
    /// it. Up/Down keys step the selection while the cursor is over it; Escape closes the list.
    /// </summary>
    public partial class vxComboBox : vxGUIControlBaseClass
    {
        public List<vxComboBoxItem> Items { get; } = new List<vxComboBoxItem>();
        public int SelectedIndex { get; private set; } = -1;
        public vxComboBoxItem SelectedItem => SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : null;
        public bool IsOpen { get; private set; }

        public event EventHandler<EventArgs> SelectionChanged;

        internal override Rectangle HitBounds => IsOpen ? new Rectangle(Bounds.X, Bounds.Y, Width, Height * (Items.Count + 1)) : Bounds;

        public vxComboBox(vxEngine engine, string text, Vector2 position) : base(engine, position)
        {
            Text = text ?? "";
            Font = vxGUITheme.Fonts.FontSmall;
            Width = vxLayout.GetScaledSize(200);
            Height = vxLayout.GetScaledSize(Font.LineSpacing + 8);
        }

        /// <summary>Adds an entry; the entry whose text is the box's text becomes the selected one.</summary>
        public void AddItem(string text)
        {
            var item = new vxComboBoxItem(Engine, text, Items.Count);
            item.Clicked += (s, e) =>
            {
                SetSelection(((vxComboBoxItem)s).Index);
                IsOpen = false;
            };
            Items.Add(item);
            if (SelectedIndex < 0 && text == Text)
                SelectedIndex = item.Index;
        }

        public void SetSelection(int index)
        {
            if (index < 0 || index >= Items.Count)
                return;
            bool changed = index != SelectedIndex;
            SelectedIndex = index;
            Text = Items[index].Text;
            if (changed)
                SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public override void Select()
        {
            IsOpen = !IsOpen;
            base.Select();
        }

        public override void Update()
        {
            if (IsOpen)
            {
                // The list hangs below the box and keeps the clicks while it is open.
                int y = Bounds.Bottom;
                foreach (var item in Items)
                {
                    item.UIManager = UIManager;
                    item.Place(new Rectangle(Bounds.X, y, Width, Height));
                    y += Height;
                    item.Update();
                }
                if (!IsEnabled || vxInput.IsNewMenuCancel() || (vxInput.IsNewMainInputUp() && !Bounds.Contains(vxInput.Cursor.ToPoint())
                    && !Items.Exists(i => i.Bounds.Contains(vxInput.Cursor.ToPoint()))))
                    IsOpen = false;
            }
            base.Update();
        }

        protected override void HandleInput()
        {
            // A click on the box itself opens or closes the list (the list's entries take their own clicks).
            if (HasFocus && vxInput.IsNewMainInputUp() && Bounds.Contains(vxInput.Cursor.ToPoint()))
                Select();
            if (!HasFocus || Items.Count == 0)
                return;
            if (vxInput.IsNewMainNavDown())
                SetSelection(Math.Min(Items.Count - 1, SelectedIndex + 1));
            if (vxInput.IsNewMainNavUp())
                SetSelection(Math.Max(0, SelectedIndex - 1));
        }

        public override void Draw()
        {
            Theme.SetState(this);
            SpriteBatch.Draw(DefaultTexture, Bounds.GetBorder(1), Color.Black * 0.75f * TransitionAlpha);
            SpriteBatch.Draw(DefaultTexture, Bounds, Theme.Background.Color * TransitionAlpha);
            SpriteBatch.DrawString(Font, Text, Position + Padding, Theme.Text.Color * TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
            SpriteBatch.DrawString(Font, IsOpen ? "^" : "v", new Vector2(Bounds.Right - Font.MeasureString("v").X * vxLayout.ScaleAvg - Padding.X, Position.Y + Padding.Y), Theme.Text.Color * TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
        }

        public override void DrawToolTip()
        {
            base.DrawToolTip();
            // The open list is drawn last so that it lies over the controls below the box.
            if (!IsOpen)
                return;
            foreach (var item in Items)
            {
                item.Theme.SetState(item);
                SpriteBatch.Draw(DefaultTexture, item.Bounds, (item.HasFocus ? Color.DarkOrange : item.Index == SelectedIndex ? Color.DimGray : Color.Black) * 0.9f * TransitionAlpha);
                SpriteBatch.DrawString(Font, item.Text, item.Position + Padding, Color.White * TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
            }
        }
    }

    /// <summary>A value between a minimum and a maximum, set by dragging its thumb along the track or by Left/Right keys.</summary>
    public partial class vxSlider : vxGUIControlBaseClass
    {
        float value;
        bool isDragging;
        public float MinValue { get; set; }
        public float MaxValue { get; set; } = 1;
        public float Step { get; set; } = 0.05f;
        /// <summary>The track's bounds; the art provider sets them as it draws.</summary>
        public Rectangle MarkerRec { get; set; }
        public int TotalWidth { get; set; }
        public int TotalHeight { get; set; }
        public vxSliderArtProvider ArtProvider { get; set; } = vxGUITheme.ArtProviderForSlider;

        public event EventHandler<EventArgs> ValueChanged;

        public float Value
        {
            get => value;
            set
            {
                float clamped = MathHelper.Clamp(value, MinValue, MaxValue);
                if (clamped == this.value)
                    return;
                this.value = clamped;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Where the thumb's left edge is for the value (Position is the track's start; Bounds is the thumb).</summary>
        public Vector2 SliderPosition => Position + new Vector2((TotalWidth - Height) * (MaxValue > MinValue ? (value - MinValue) / (MaxValue - MinValue) : 0), 0);

        public vxSlider(vxEngine engine, float min, float max, float value, Vector2 position, int width) : base(engine, position)
        {
            MinValue = min;
            MaxValue = max;
            this.value = MathHelper.Clamp(value, min, max);
            TotalWidth = width;
            Height = vxLayout.GetScaledSize(24);
            TotalHeight = Math.Max(2, Height / 4);
            Width = Height;
            Bounds = new Rectangle(SliderPosition.ToPoint(), new Point(Height, Height));
        }

        protected override void HandleInput()
        {
            var track = new Rectangle((int)Position.X, (int)Position.Y, TotalWidth, Height);
            if (vxInput.IsNewMainInputDown() && IsEnabled && (HasFocus || track.Contains(vxInput.Cursor.ToPoint())))
                isDragging = true;
            if (vxInput.IsMainInputUp())
                isDragging = false;
            if (isDragging && TotalWidth > Height)
                Value = MinValue + (MaxValue - MinValue) * MathHelper.Clamp((vxInput.Cursor.X - Position.X - Height / 2f) / (TotalWidth - Height), 0, 1);
            if (HasFocus && vxInput.IsNewMainNavLeft())
                Value -= Step * (MaxValue - MinValue);
            if (HasFocus && vxInput.IsNewMainNavRight())
                Value += Step * (MaxValue - MinValue);
        }

        public override void Update()
        {
            Bounds = new Rectangle(SliderPosition.ToPoint(), new Point(Height, Height));
            base.Update();
        }

        public override void Draw()
        {
            Theme.SetState(this);
            ArtProvider.Draw(this);
        }
    }

    /// <summary>An image button whose picture shows its toggle state: the main region when off or not hovered, the hover region otherwise.</summary>
    public partial class vxToggleImageButton : vxButtonImageControl
    {
        public vxToggleImageButton(vxEngine engine, Vector2 position, Rectangle mainSpriteSheetLocation)
            : this(engine, position, mainSpriteSheetLocation, mainSpriteSheetLocation) { }

        public vxToggleImageButton(vxEngine engine, Vector2 position, Rectangle mainSpriteSheetLocation, Rectangle hoverSpriteSheetLocation)
            : base(engine, position, mainSpriteSheetLocation, hoverSpriteSheetLocation, true)
        {
            IsTogglable = true;
        }
    }
}
