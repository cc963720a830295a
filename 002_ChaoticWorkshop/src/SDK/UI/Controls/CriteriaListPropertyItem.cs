/*
 * Edits one entry of a level-criteria entity's CriteriaList as a property row. The row label shows
 * the item's display name, and a left-hand icon opens the toolbox so a new item can be picked.
 * Clicking the icon closes the property tabs, opens the toolbox and subscribes OnToolBoxReturned
 * to the scene's ToolBoxReturned event. When the toolbox returns a key, that handler writes it
 * into the criteria entry, unsubscribes, reopens the properties tab and asks the entity to rebuild
 * its criteria panel. As in the header row, RightSideButton must already exist when the
 * constructor body runs.
 */
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.Events;
using Microsoft.Xna.Framework;
using System;
using System.Reflection;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Controls
{
    public class CriteriaListPropertyItem : vxPropertyItemBaseClass
    {
        public string Name { get { return name; } }
        public vxPropertySmallButton RightSideButton;
        public CriteriaPropertyChooseItemControl ChooseItem;

        /// <summary>
        /// The display name is fixed at construction; a later pick updates the criteria entry and
        /// ChooseItem but not this field.
        /// </summary>
        string name;
        LevelCriteriaBaseEntity entity;
        int criteriaIndex;

        bool HasLeftButton;
        protected override PropertyInfo GetPropertyInfoLate()
        {
            return GetType().GetProperty("Name");
        }

        public CriteriaListPropertyItem(vxPropertyGroup propertyGroup, LevelCriteriaBaseEntity entity, int criteriaIndex) : base(propertyGroup, null)
        {
            this.entity = entity;
            this.criteriaIndex = criteriaIndex;
            HasLeftButton = true;
            RightSideButton.CheckBox.MainSpriteSheetLocation = new Rectangle(360, 360, 72, 72);
            var hoverRect = new Rectangle(RightSideButton.CheckBox.MainSpriteSheetLocation.X, RightSideButton.CheckBox.MainSpriteSheetLocation.Y + RightSideButton.CheckBox.MainSpriteSheetLocation.Height, RightSideButton.CheckBox.MainSpriteSheetLocation.Width, RightSideButton.CheckBox.MainSpriteSheetLocation.Height);
            RightSideButton.CheckBox.HoverSpriteSheetLocation = hoverRect;
            var itemKey = this.entity.CriteriaList[criteriaIndex].ItemType;
            // Uses the registered definition's Name when ItemType is a key in the entity register;
            // otherwise it falls back to the raw ItemType string.
            this.name = vxEntityRegister.EntityDefinitions.ContainsKey(this.entity.CriteriaList[criteriaIndex].ItemType) ? vxEntityRegister.EntityDefinitions[this.entity.CriteriaList[criteriaIndex].ItemType].Name : itemKey;
            RefreshValue();
            RightSideButton.Height = GetHeight();
            RightSideButton.Width = RightSideButton.Height;
            // The leading spaces leave room for the square ChooseItem icon, which is drawn at the
            // row's own Position.
            Text = "       Item";
            
            ChooseItem = new CriteriaPropertyChooseItemControl(Engine, Vector2.Zero, new Rectangle(864, 360, 72, 72), itemKey);
            ChooseItem.Theme = new vxGUIControlTheme(new vxColourTheme(Color.White, Color.White, Color.White));
            // The subscription is added on each click and removed only when the toolbox returns,
            // so it stays active until a key comes back.
            ChooseItem.Clicked += new EventHandler<vxGuiItemClickEventArgs>((e, h) =>
            {
                CurrentLevel.PropertiesTabControl.CloseAllTabs();
                CurrentLevel.AddItem = false;
                CurrentLevel.ToggleToolbox();
                CurrentLevel.ToolBoxReturned += OnToolBoxReturned;
            });
        }

        /// <summary>
        /// This cast throws InvalidCastException whenever the current scene is not a
        /// ChaoticBaseLevelScene.
        /// </summary>
        public ChaoticBaseLevelScene CurrentLevel { get { return (ChaoticBaseLevelScene)Engine.CurrentScene; } }

        void OnToolBoxReturned(object sender, ToolBoxReturnedEventArgs e)
        {
            entity.CriteriaList[criteriaIndex].ItemType = e.Key;
            ChooseItem.ItemKey = e.Key;
            CurrentLevel.AddItem = false;
            // Unsubscribing here means a later toolbox pick does not overwrite this criteria entry
            // again.
            CurrentLevel.ToolBoxReturned -= OnToolBoxReturned;
            CurrentLevel.PropertiesTabPage.Open();
            entity.RefreshCriteriaCrollPanel();
        }


        public override int GetHeight()
        {
            return vxLayout.GetScaledHeight(64);
        }


        public override void Update()
        {
            base.Update();
            // Unlike the header row, the icon is always updated and drawn, and it mirrors the
            // row's highlight state.
            ChooseItem.IsHighlighted = IsHighlighted;
            ChooseItem.Position = Position;
            ChooseItem.Update();
        }
        public override void Draw()
        {
            base.Draw();
            int height = GetHeight();
            ChooseItem.Height = height;
            ChooseItem.Width = height;
            ChooseItem.Draw();
        }
        public override string GetPropertyValueAsString()
        {
            // The "Item_None" key is shown as a prompt instead of as a raw name.
            return name == "Item_None" ? "Select an item..." : name;
        }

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
