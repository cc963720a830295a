// Stand-in for the VerticesEngine game engine: the property inspector and the attribute that shows a property in it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;

namespace VerticesEngine
{
    /// <summary>The group a property is shown under in the inspector.</summary>
    public enum vxInspectorCategory { None, Physics, Gameplay }

    /// <summary>Shows the property in the inspector (vxPropertiesControl) for the selected items.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class vxShowInInspector : Attribute
    {
        /// <summary>The row's label; the property's name when null.</summary>
        public string Label { get; }
        /// <summary>The group's title; "General" when null.</summary>
        public string Category { get; }
        /// <summary>Shown as the row's tool tip.</summary>
        public string Description { get; }
        /// <summary>Marks a property meant for debugging; kept, the inspector shows it like any other.</summary>
        public bool IsDebugOnly { get; }

        public vxShowInInspector(string label) { Label = label; }

        public vxShowInInspector(vxInspectorCategory attributes) { Category = CategoryName(attributes); }

        public vxShowInInspector(string label, vxInspectorCategory category, string description = null, bool isDebugOnly = false)
        {
            Label = label;
            Category = CategoryName(category);
            Description = description;
            IsDebugOnly = isDebugOnly;
        }

        public vxShowInInspector(string label, string category, string description = null)
        {
            Label = label;
            Category = category;
            Description = description;
        }

        /// <summary>The category and label form: properties of one group that share a category title.</summary>
        public vxShowInInspector(string category, string label, bool isDebugOnly)
        {
            Category = category;
            Label = label;
            IsDebugOnly = isDebugOnly;
        }

        static string CategoryName(vxInspectorCategory category) => category == vxInspectorCategory.None ? null : category.ToString();
    }
}

namespace VerticesEngine.UI.Controls
{
    /// <summary>
    /// The inspector: a scroll panel of property groups. GetPropertiesFromSelectionSet fills it
    /// with the [vxShowInInspector] properties that all the selected items share, by category;
    /// edits are written to every selected item through reflection.
    /// </summary>
    public partial class vxPropertiesControl : vxScrollPanel
    {
        public List<object> SelectionSet { get; } = new List<object>();

        public vxPropertiesControl(vxEngine engine, Vector2 position, int width, int height) : base(engine, position, width, height) { }

        public void AddItem(vxPropertyGroup group) => base.AddItem(group);

        public new void Clear()
        {
            SelectionSet.Clear();
            base.Clear();
        }

        public void GetPropertiesFromSelectionSet(IEnumerable<object> selection)
        {
            var items = selection.Where(i => i != null).ToList();
            SelectionSet.Clear();
            SelectionSet.AddRange(items);
            if (items.Count == 0)
                return;
            var groups = new Dictionary<string, vxPropertyGroup>();
            foreach (var property in items[0].GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var attribute = property.GetCustomAttribute<vxShowInInspector>(true);
                if (attribute == null || property.GetIndexParameters().Length > 0)
                    continue;
                if (!items.All(i => i.GetType().GetProperty(property.Name, property.PropertyType) != null))
                    continue;
                string category = attribute.Category ?? "General";
                if (!groups.TryGetValue(category, out var group))
                {
                    groups[category] = group = new vxPropertyGroup(this, category);
                    AddItem(group);
                }
                group.Add(new vxPropertyItemBaseClass(group, property, items));
            }
            ResetLayout();
        }

        public override void Update()
        {
            // Groups grow as rows are added and shrink as they fold, so the rows are placed again each frame.
            float offset = ScrollOffset;
            ResetLayout();
            OnPanelScroll(offset);
            base.Update();
        }
    }

    /// <summary>A titled group of property rows in the inspector; a click on its title folds it.</summary>
    public partial class vxPropertyGroup : vxGUIControlBaseClass
    {
        public vxPropertiesControl PropertiesControl { get; }
        public List<vxPropertyItemBaseClass> Items { get; } = new List<vxPropertyItemBaseClass>();
        public bool IsExpanded { get; set; } = true;
        public int HeaderHeight => vxLayout.GetScaledHeight(40);

        public vxPropertyGroup(vxPropertiesControl propertiesControl, string title) : base(propertiesControl?.Engine ?? vxEngine.Instance)
        {
            PropertiesControl = propertiesControl;
            Text = title;
            Font = vxGUITheme.Fonts.FontSmall;
            Height = HeaderHeight;
        }

        public void Add(vxPropertyItemBaseClass item)
        {
            item.UIManager = UIManager;
            Items.Add(item);
        }

        public override void ResetLayout()
        {
            Height = HeaderHeight + (IsExpanded ? Items.Sum(i => i.GetHeight()) : 0);
        }

        protected override void HandleInput()
        {
            var header = new Rectangle(Bounds.X, Bounds.Y, Width, HeaderHeight);
            if (HasFocus && vxInput.IsNewMainInputUp() && header.Contains(vxInput.Cursor.ToPoint()))
            {
                IsExpanded = !IsExpanded;
                Select();
            }
        }

        public override void Update()
        {
            base.Update();
            float y = Position.Y + HeaderHeight;
            foreach (var item in Items.ToArray())
            {
                item.UIManager = UIManager;
                item.IsVisible = IsExpanded;
                item.Place(new Rectangle((int)Position.X, (int)y, Width, item.GetHeight()));
                y += item.Height;
                if (IsExpanded)
                    item.Update();
            }
        }

        public override void Draw()
        {
            SpriteBatch.Draw(DefaultTexture, new Rectangle(Bounds.X, Bounds.Y, Width, HeaderHeight), Color.Black * 0.6f * TransitionAlpha);
            SpriteBatch.DrawString(Font, (IsExpanded ? "- " : "+ ") + Text, Position + Padding, Color.White * TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
            if (!IsExpanded)
                return;
            foreach (var item in Items)
                item.DrawWithText();
        }

        public override void DrawToolTip()
        {
            if (IsExpanded)
                foreach (var item in Items)
                    item.DrawToolTip();
        }
    }

    /// <summary>
    /// A row of the inspector: the label on the left, and on the right the control that edits the
    /// property on the selected items (CreatePropertyInputControl, called by this constructor): a
    /// toggle for bool, a combo box for an enum, a text box for text and numbers, the value for a
    /// read-only property.
    /// </summary>
    public partial class vxPropertyItemBaseClass : vxGUIControlBaseClass
    {
        PropertyInfo propertyInfo;

        public vxPropertyGroup PropertyGroup { get; }
        /// <summary>The items whose property the row shows and edits (the row itself when none are given).</summary>
        public List<object> Targets { get; } = new List<object>();
        public vxGUIControlBaseClass PropertyControl { get; }
        /// <summary>True while the cursor is over the row or its control.</summary>
        public bool IsHighlighted { get; set; }

        /// <summary>The property; when none was given, the one GetPropertyInfoLate names.</summary>
        public PropertyInfo PropertyInfo => propertyInfo ?? (propertyInfo = GetPropertyInfoLate());

        public vxPropertyItemBaseClass(vxPropertyGroup propertyGroup, PropertyInfo propertyInfo, IEnumerable<object> targets = null)
            : base(propertyGroup?.Engine ?? vxEngine.Instance)
        {
            PropertyGroup = propertyGroup;
            this.propertyInfo = propertyInfo;
            if (targets != null)
                Targets.AddRange(targets);
            UIManager = propertyGroup?.UIManager;
            Font = vxGUITheme.Fonts.FontSmall;
            Height = GetHeight();
            if (propertyInfo != null)
            {
                var attribute = propertyInfo.GetCustomAttribute<vxShowInInspector>(true);
                Text = attribute?.Label ?? propertyInfo.Name;
                ToolTip = attribute?.Description ?? "";
            }
            PropertyControl = CreatePropertyInputControl();
            RefreshValue();
        }

        protected virtual PropertyInfo GetPropertyInfoLate() => null;

        public virtual int GetHeight() => vxLayout.GetScaledHeight(36);

        IEnumerable<object> ValueTargets => Targets.Count > 0 ? Targets : new object[] { this };

        /// <summary>The value of the first target.</summary>
        public object GetValue()
        {
            var property = PropertyInfo;
            return property == null || !property.CanRead ? null : property.GetValue(ValueTargets.First());
        }

        /// <summary>Writes the value to every target.</summary>
        public void SetValue(object value)
        {
            var property = PropertyInfo;
            if (property == null || !property.CanWrite)
                return;
            foreach (var target in ValueTargets)
                property.SetValue(target, value);
            RefreshValue();
        }

        public virtual string GetPropertyValueAsString()
        {
            var value = GetValue();
            return value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : value?.ToString() ?? "";
        }

        /// <summary>Shows the current value in the row's control.</summary>
        public void RefreshValue()
        {
            if (PropertyControl is vxTextbox textbox && textbox.IsSelected)
                return;
            if (PropertyControl is vxToggleImageButton toggle && GetValue() is bool state)
                toggle.ToggleState = state;
            else if (PropertyControl is vxComboBox comboBox)
                comboBox.SetSelection(comboBox.Items.FindIndex(i => i.Text == GetPropertyValueAsString()));
            else if (PropertyControl != null)
                PropertyControl.Text = GetPropertyValueAsString();
        }

        public virtual vxGUIControlBaseClass CreatePropertyInputControl()
        {
            var property = PropertyInfo;
            var type = property?.PropertyType;
            if (property == null || !property.CanWrite)
                return new vxLabel(Engine, GetPropertyValueAsString(), Vector2.Zero) { Font = Font, Scale = vxLayout.ScaleAvg };
            if (type == typeof(bool))
            {
                var toggle = new vxToggleImageButton(Engine, Vector2.Zero, vxGUITheme.SpriteSheetLoc.ToggleOff, vxGUITheme.SpriteSheetLoc.ToggleOn);
                toggle.Clicked += (s, e) => SetValue(toggle.ToggleState);
                return toggle;
            }
            if (type.IsEnum)
            {
                var comboBox = new vxComboBox(Engine, GetPropertyValueAsString(), Vector2.Zero);
                foreach (var name in Enum.GetNames(type))
                    comboBox.AddItem(name);
                comboBox.SelectionChanged += (s, e) => SetValue(Enum.Parse(type, comboBox.SelectedItem.Text));
                return comboBox;
            }
            var textbox = new vxTextbox(Engine, GetPropertyValueAsString(), Vector2.Zero);
            textbox.TextChanged += (s, e) =>
            {
                // Numbers are written once they parse; a half-typed number leaves the value as it is.
                try { SetValue(Convert.ChangeType(textbox.Text, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture)); }
                catch (FormatException) { }
                catch (OverflowException) { }
                catch (InvalidCastException) { }
            };
            return textbox;
        }

        public override void Update()
        {
            base.Update();
            if (PropertyControl == null)
                return;
            PropertyControl.UIManager = UIManager;
            int half = Width / 2;
            if (PropertyControl is vxToggleImageButton)
                PropertyControl.Place(new Rectangle(Bounds.X + half, Bounds.Y + 2, Height - 4, Height - 4));
            else
                PropertyControl.Place(new Rectangle(Bounds.X + half, Bounds.Y + 2, half - 4, Height - 4));
            PropertyControl.Update();
            IsHighlighted = HasFocus || PropertyControl.HasFocus;
            if (!(PropertyControl is vxTextbox textbox && textbox.IsSelected) && !(PropertyControl is vxComboBox comboBox && comboBox.IsOpen))
                RefreshValue();
        }

        protected override void HandleInput() { }

        public override void Draw()
        {
            SpriteBatch.Draw(DefaultTexture, Bounds, (IsHighlighted ? Color.DarkOrange * 0.5f : Color.Black * 0.35f) * TransitionAlpha);
            SpriteBatch.Draw(DefaultTexture, new Rectangle(Bounds.X, Bounds.Bottom - 1, Width, 1), Color.White * 0.25f * TransitionAlpha);
            var textPosition = Position + new Vector2(Padding.X, (Height - Font.LineSpacing * vxLayout.ScaleAvg) / 2);
            SpriteBatch.DrawString(Font, Text, textPosition, Color.White * TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 0);
            PropertyControl?.DrawWithText();
        }

        public override void DrawToolTip()
        {
            base.DrawToolTip();
            PropertyControl?.DrawToolTip();
        }
    }
}
