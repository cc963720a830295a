/*
 * Shows a heading row in a criteria property list: a label with a square sprite button at its
 * right edge, and a toggle image on its left that is handled only while the row is highlighted.
 * The base class is given no property info. Reflection on the read-only Name property is supplied
 * later instead, so the row reports its fixed name string. The constructor expects RightSideButton
 * to already exist when it runs, because that field is assigned only in
 * CreatePropertyInputControl.
 */
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.Events;
using Microsoft.Xna.Framework;
using System.Reflection;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Controls
{
    public class CriteriaListPropertyHeader : vxPropertyItemBaseClass
    {
        public string Name { get { return name; } }
        public vxPropertySmallButton RightSideButton;
        public vxToggleImageButton ChooseItem;

        string name;

        bool HasLeftButton;
        protected override PropertyInfo GetPropertyInfoLate()
        {
            return GetType().GetProperty("Name");
        }

        public CriteriaListPropertyHeader(vxPropertyGroup propertyGroup, string Title, string name, Rectangle ButtonSpriteLoc, bool HasLeftButton = true) : base(propertyGroup, null)
        {
            this.HasLeftButton = HasLeftButton;
            // The hover sprite is the cell just below the main sprite and has the same size. For
            // example, a main location of (360,360,72,72) gives a hover location of
            // (360,432,72,72).
            RightSideButton.CheckBox.MainSpriteSheetLocation = ButtonSpriteLoc;
            var hoverRect = new Rectangle(ButtonSpriteLoc.X, ButtonSpriteLoc.Y + ButtonSpriteLoc.Height, ButtonSpriteLoc.Width, ButtonSpriteLoc.Height);
            RightSideButton.CheckBox.HoverSpriteSheetLocation = hoverRect;
            this.name = name;
            RefreshValue();
            RightSideButton.Height = GetHeight();
            RightSideButton.Width = RightSideButton.Height;
            Text = Title;
            
            ChooseItem = new vxToggleImageButton(Engine, Vector2.Zero, new Rectangle(864, 360, 72, 72));
            ChooseItem.Theme = new vxGUIControlTheme(new vxColourTheme(Color.White, Color.White, Color.White));
        }


        public override int GetHeight()
        {
            return vxLayout.GetScaledHeight(64);
        }


        public override void Update()
        {
            base.Update();
            // With HasLeftButton false, ChooseItem is never positioned, updated or drawn.
            if (HasLeftButton && IsHighlighted)
            {
                ChooseItem.Position = Position;
                ChooseItem.Update();
            }
        }
        public override void Draw()
        {
            base.Draw();
            if (HasLeftButton && IsHighlighted)
            {
                int height = GetHeight();
                // ChooseItem is kept square, with its side equal to the scaled row height.
                ChooseItem.Height = height;
                ChooseItem.Width = height;
                ChooseItem.Draw();
            }
        }
        public override string GetPropertyValueAsString()
        {
            return name;
        }

        /// <summary>
        /// Builds the right-side button and sizes its checkbox to a square of the row height; the
        /// constructor then sets the remaining sprite and size details.
        /// </summary>
        public override vxGUIControlBaseClass CreatePropertyInputControl()
        {
            string val = GetPropertyValueAsString();

            RightSideButton = new vxPropertySmallButton(this, "default", Rectangle.Empty);
            RightSideButton.UIManager = Engine.CurrentScene.UIManager;
            RightSideButton.Font = Font;

            int height = GetHeight();
            RightSideButton.Height = GetHeight();
            RightSideButton.CheckBox.Height = height;
            RightSideButton.CheckBox.Width = height;

            return RightSideButton;
        }
    }
}
