/*
 * A toggle image button for picking an item by its entity key. When it is not highlighted, it
 * draws that entity's own sprite from the entity register instead of its usual image.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI.Controls;

namespace ChaoticWorkshop.SDK.UI.Controls
{
    public class CriteriaPropertyChooseItemControl : vxToggleImageButton
    {
        /// <summary>
        /// Chooses between the base toggle-button drawing and the entity sprite.
        /// </summary>
        public bool IsHighlighted;
        public string _itemKey = "";
        public CriteriaPropertyChooseItemControl(vxEngine Engine, Vector2 position, Rectangle MainSpriteSheetLocation, string ItemKey) : base(Engine, position, MainSpriteSheetLocation, MainSpriteSheetLocation)
        {
            this.ItemKey = ItemKey;
        }

        /// <summary>
        /// Every assignment, including the one in the constructor, writes the key to the console.
        /// </summary>
        public string ItemKey
        {
            get { return _itemKey; }
            set {
                _itemKey = value;
                vxConsole.WriteLine(_itemKey);
            }
        }

        public override void Draw()
        {
            // The highlighted look is entirely the base class's and skips the entity sprite.
            if (IsHighlighted)
            {
                base.Draw();
                return;
            }

            // A key with no registered entity draws nothing at all.
            if (vxEntityRegister.EntityDefinitions.ContainsKey(_itemKey))
            {
                SpriteBatch.Draw(vxEntityRegister.EntityDefinitions[_itemKey].SpriteSheetInfo.SpriteSheet, Bounds.GetBorder(BorderSize), vxEntityRegister.EntityDefinitions[_itemKey].SpriteSheetInfo.Source, Color.White * Alpha);
            } 

        }
    }
}
