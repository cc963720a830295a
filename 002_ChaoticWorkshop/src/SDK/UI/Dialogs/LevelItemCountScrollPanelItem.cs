/*
 * Draws one item row in the item count list and lets the user change how many of that item the
 * level allows. The row reads and writes the ItemRegister entry for ItemType directly, so a change
 * takes effect at once with no confirm step. The add and remove arrow buttons raise or lower
 * TotalAllowed. Draw then clamps the value to 0 through 99 each frame and disables remove at zero.
 * Hidden rows skip both Update and Draw, and the arrows are drawn only while the row is selected.
 */
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Dialogs {
    public class LevelItemCountScrollPanelItem : vxScrollPanelItem {

        /// <summary>
        /// Key into CurrentLevel.ItemRegister for the count, and the name passed to DrawIcon.
        /// </summary>
        public string ItemType;

        public ChaoticBaseLevelScene CurrentLevel => (ChaoticBaseLevelScene)Engine.CurrentScene;

        vxButtonImageControl Btn_Add;
        vxButtonImageControl Btn_Remove;

        /// <summary>
        /// Unscaled gap in pixels between the remove and add buttons; the count text is centred in
        /// it.
        /// </summary>
        int ArrowSpacing = 100;

        private string _name;
        public string Name => _name;

        /// <summary>
        /// Owning header; SetPos reads its width to size this row.
        /// </summary>
        public LevelItemCountScrollPanelGroup Group;
        public LevelItemCountScrollPanelItem(vxEngine Engine, string ItemType, LevelItemCountScrollPanelGroup Group) : base(Engine, "", Vector2.Zero) {

            Height = vxLayout.GetScaledSize(84);

            // The display name is copied once here, so later changes to the register's name do not
            // show in this row.
            _name = CurrentLevel.ItemRegister[ItemType].Name;
            this.Group = Group;
            

            this.Engine = Engine;
            this.ItemType = ItemType.ToString();

            int btnPadding = vxLayout.GetScaledSize(8);
            //Add
            Btn_Add = new vxButtonImageControl(Engine, Vector2.Zero, vxGUITheme.SpriteSheetLoc.ArrowBtnFwd, vxGUITheme.SpriteSheetLoc.ArrowBtnFwd, true) { DrawHoverBackground = false, Width = Height - btnPadding * 2, Height = Height - btnPadding * 2 };
            // There is no bound here: at 99 a click stores 100, and the next Draw clamps it back
            // to 99.
            Btn_Add.Clicked += new EventHandler<vxGuiItemClickEventArgs>((object e, vxGuiItemClickEventArgs a) => { CurrentLevel.ItemRegister[this.ItemType].TotalAllowed++; });
            //Remove           
            Btn_Remove = new vxButtonImageControl(Engine, Vector2.Zero, vxGUITheme.SpriteSheetLoc.ArrowBtnBack, vxGUITheme.SpriteSheetLoc.ArrowBtnBack, true) { DrawHoverBackground = false, Width = Height - btnPadding * 2, Height = Height - btnPadding * 2 };
            // Draw disables this button at zero, and any value below zero would be clamped back to
            // 0 on the next Draw.
            Btn_Remove.Clicked += new EventHandler<vxGuiItemClickEventArgs>((object e, vxGuiItemClickEventArgs a) => { CurrentLevel.ItemRegister[this.ItemType].TotalAllowed--; });

            Font = vxGUITheme.Fonts.Font;
            Bounds = new Rectangle(0,0,64,Height);
            // Padding.Y centres the arrow buttons vertically in the row.
            Padding = new Vector2((int)(vxLayout.Scale.X * 16), Bounds.Height / 2 - Btn_Add.Bounds.Height / 2);

            Theme.Background.HoverColour = Color.DarkOrange;
        }
        public override void Update() {
            // Rows of a collapsed group stop here, so their buttons take no input.
            if (!IsVisible) return;
            base.Update();
            Btn_Add.Position = new Vector2(Bounds.Right - Padding.X - Btn_Add.Width, Position.Y + Padding.Y);
            Btn_Add.Update();
            // Remove sits to the left of add, with ArrowSpacing pixels between the two buttons.
            Btn_Remove.Position = new Vector2(Bounds.Right - Padding.X - Btn_Add.Width - ArrowSpacing - Btn_Remove.Width, Position.Y + Padding.Y);
            Btn_Remove.Update();
        }
        public override void Draw() {
            if (!IsVisible) return;

            // The clamp is applied on every draw, which also bounds the values written by the
            // arrow buttons and by the dialog's Max All and Zero All.
            CurrentLevel.ItemRegister[ItemType].TotalAllowed = MathHelper.Clamp(CurrentLevel.ItemRegister[ItemType].TotalAllowed, 0, 99);
            if (CurrentLevel.ItemRegister[ItemType].TotalAllowed < 1) {
                Btn_Remove.IsEnabled = false;
            }
            else {
                Btn_Remove.IsEnabled = true;
            }

            SpriteBatch.Draw(DefaultTexture, Bounds, Color.White);

            // Selected rows are drawn sky blue; otherwise the theme's state colour applies, whose
            // hover colour the constructor sets to DarkOrange.
            SpriteBatch.Draw(ChaoticUI.Textures.CrumpledPaper, Bounds.GetBorder(-2), IsItemSelected ? Color.DeepSkyBlue : GetStateColour(Theme.Background));
            SpriteFont font = vxGUITheme.Fonts.Font;

            Vector2 fontPos = new Vector2(Height + Bounds.Left + Padding.X, Position.Y + Height / 2);
            // The count is centred halfway through the ArrowSpacing gap; with a spacing of 100
            // that is 50 pixels left of the add button.
            Vector2 valuePos = new Vector2(Bounds.Right - Padding.X - Btn_Add.Width - ArrowSpacing/2, Position.Y + Height / 2);

            Rectangle iconRect = new Rectangle((int)Position.X, (int)Position.Y, Height, Height);
            
            vxGraphics.SpriteBatch.Draw(DefaultTexture, iconRect, Color.White);

            ChaoticBaseSandboxEntity.DrawIcon(Engine, ItemType, iconRect.GetBorder(-2), true, 1);
            SpriteBatch.DrawString(font, Name, fontPos + Vector2.One * 2, HasFocus ? Color.Black * 0.75f : Color.Gray * 0.5f, vxLayout.ScaleAvg, vxHorizontalJustification.Left, vxVerticalJustification.Center, 0);
            SpriteBatch.DrawString(font, Name, fontPos, Color.White, vxLayout.ScaleAvg, vxHorizontalJustification.Left, vxVerticalJustification.Center, 0);
            SpriteFont font2 = vxGUITheme.Fonts.FontTitle;
            vxGraphics.SpriteBatch.DrawString(font2, CurrentLevel.ItemRegister[ItemType].TotalAllowed.ToString(), valuePos + Vector2.One * 2, HasFocus ? Color.Black * 0.75f : Color.Gray * 0.5f, vxLayout.ScaleAvg, vxHorizontalJustification.Center, vxVerticalJustification.Center, 0);
            vxGraphics.SpriteBatch.DrawString(font2, CurrentLevel.ItemRegister[ItemType].TotalAllowed.ToString(), valuePos, Color.White, vxLayout.ScaleAvg, vxHorizontalJustification.Center, vxVerticalJustification.Center, 0);

            // The arrow buttons are hidden unless this row is selected.
            if (IsItemSelected) {
                Btn_Add.Draw();
                Btn_Remove.Draw();
            }
        }
    }
}
