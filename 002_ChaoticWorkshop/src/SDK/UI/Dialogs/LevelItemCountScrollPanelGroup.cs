/*
 * Draws and drives one collapsible header in the item count list, showing the group name, an icon
 * and a togglable arrow button. Clicking the arrow flips IsOpen, shows or hides every row in
 * GroupItems, and asks the owning dialog to restack the list with SetPos. The arrow button is held
 * here instead of in a GUI manager, so Update positions and updates it and Draw draws it each
 * frame.
 */
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Dialogs {
    public class LevelItemCountScrollPanelGroup : vxScrollPanelItem
    {
        public ChaoticBaseLevelScene CurrentLevel => (ChaoticBaseLevelScene)Engine.CurrentScene;
        string ItemTypeGroup;

        public List<LevelItemCountScrollPanelItem> GroupItems = new List<LevelItemCountScrollPanelItem>();

        vxButtonImageControl ToggleButton;

        int headerHeight;

        public bool IsOpen = false;

        public LevelItemCountScrollPanelGroup(vxEngine Engine, LevelItemCountDialog dialog, string ItemTypeGroup) : base(Engine, ItemTypeGroup.ToString(), Vector2.Zero) {
            Height = vxLayout.GetScaledSize(84);
            // Keeps the header's own height for sizing the icon square and placing the text.
            headerHeight = Height;
            this.Engine = Engine;
            this.ItemTypeGroup = ItemTypeGroup;

            Rectangle arrowLeft = new Rectangle(864, 504, 72, 72);
            Rectangle arrowDown = new Rectangle(864, 576, 72, 72);
            int btnPadding = vxLayout.GetScaledSize(8);
            // The arrow is square and fills the header height minus eight scaled pixels on each
            // side.
            ToggleButton = new vxButtonImageControl(Engine, Vector2.Zero, arrowLeft) { DrawHoverBackground = false, Width = Height - btnPadding * 2, Height = Height - btnPadding*2 };
            ToggleButton.IsTogglable = true;
            // The hover sprite shows the down region while open and the left region while closed.
            // Visibility must be set before SetPos runs, because SetPos skips hidden rows when
            // stacking.
            ToggleButton.Clicked += (object e, vxGuiItemClickEventArgs a) => {
                IsOpen = !IsOpen;
                if (IsOpen)
                    ToggleButton.HoverSpriteSheetLocation = arrowDown;
                else
                    ToggleButton.HoverSpriteSheetLocation = arrowLeft;
                foreach (LevelItemCountScrollPanelItem item in GroupItems) {
                    item.IsVisible = IsOpen;
                }
                dialog.SetPos();
            };

            Font = vxGUITheme.Fonts.Font;
            Bounds = new Rectangle(0, 0, 64, Height);
            // Padding.Y centres the arrow vertically: with a header of 84 and button padding of 8,
            // the button is 68 tall and Padding.Y is 42 - 34 = 8.
            Padding = new Vector2((int)(vxLayout.Scale.X * 16),Bounds.Height/2 - ToggleButton.Bounds.Height/2);

            Theme.Background.HoverColour = Color.DarkOrange;
        }

        public override void Update() {
            base.Update();
            // Pinned to the header's right edge inset by Padding.X, and placed from Position.Y so
            // it moves with scrolling.
            ToggleButton.Position = new Vector2(Bounds.Right - Padding.X - ToggleButton.Width, Position.Y + Padding.Y);
            ToggleButton.Update();
        }

        public override void Draw() {

            // Focus brightens the paper background by multiplying its colour by 1.25.
            float scale = HasFocus ? 1.25f : 1f;

            // Shadow: a half-transparent black copy of the bounds shifted 4 pixels right and down,
            // drawn before the white base.
            Rectangle shdow = Bounds;
            shdow.Location += new Point(4);
            SpriteBatch.Draw(DefaultTexture, shdow, Color.Black * 0.5f);
            SpriteBatch.Draw(DefaultTexture,Bounds,Color.White);


            Color BackColour = Color.White;

            SpriteBatch.Draw(ChaoticUI.Textures.CrumpledPaper, Bounds.GetBorder(-2), BackColour * scale);
            SpriteFont font = vxGUITheme.Fonts.Font;

            // The text starts after the square icon area, which is headerHeight wide, plus the
            // horizontal padding, and is centred vertically on the header.
            Vector2 fontPos = new Vector2(headerHeight + Bounds.Left + Padding.X, Position.Y + headerHeight / 2);

            Rectangle iconRect = new Rectangle((int)Position.X, (int)Position.Y, headerHeight, headerHeight);
            vxGraphics.SpriteBatch.Draw(DefaultTexture, iconRect, Color.White);
            // The group's icon is the icon of its first item. A group with no items draws no icon
            // here. LoadContent only creates groups from ItemGroupTypeRegister values, so one that
            // no item maps to stays empty.
            if (GroupItems.Count > 0)
                ChaoticBaseSandboxEntity.DrawIcon(Engine, GroupItems[0].ItemType.ToString(), iconRect.GetBorder(-2), true, scale);
            // The title is drawn twice: a darker copy offset by 2 pixels as a shadow, then white
            // on top.
            SpriteBatch.DrawString(font, Text, fontPos + Vector2.One * 2, HasFocus ? Color.Black * 0.75f : Color.Gray * 0.5f, vxLayout.ScaleAvg, vxHorizontalJustification.Left, vxVerticalJustification.Center, 0);
            SpriteBatch.DrawString(font, Text, fontPos, Color.White, vxLayout.ScaleAvg, vxHorizontalJustification.Left, vxVerticalJustification.Center, 0);
            ToggleButton.Draw();
        }
    }
}
