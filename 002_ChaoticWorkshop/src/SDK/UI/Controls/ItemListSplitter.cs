/*
 * Creates a full-width divider in the item scroll list. Its title is the name of the entity
 * subcategory that matches the group's string form.
 */
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Controls
{
    public class ItemListSplitter : vxScrollPanelSpliter
    {
        int starCount;
        public object EntityGroup;

        public ChaoticBaseLevelScene CurrentLevel { get { return (ChaoticBaseLevelScene)Engine.CurrentScene; } }

        public ItemListSplitter(vxEngine Engine, object EntityGroup) : base(Engine, "text")
        {
            IsFullWidth = true;
            this.EntityGroup = EntityGroup;
            starCount = ChaoticProfile.StarCount;

            // Searches every category for a subcategory keyed by EntityGroup.ToString(). If
            // several categories match, the last one enumerated wins; if none match, Text stays
            // "text".
            foreach (var Category in vxEntityRegister.Categories.Values)
            {
                if(Category.SubCategories.ContainsKey(EntityGroup.ToString()))
                {
                    Text = Category.SubCategories[EntityGroup.ToString()].Name;
                }
            }
            Font = vxGUITheme.Fonts.FontSmall;
            // The 42-unit height is scaled through vxLayout.
            Height = vxLayout.GetScaledHeight(42);
        }
    }
}
