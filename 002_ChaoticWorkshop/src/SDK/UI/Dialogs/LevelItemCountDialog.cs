/*
 * Builds a dialog that lists the current level's item types under collapsible group headers and
 * lets the user set how many of each type are allowed. LoadContent creates one
 * LevelItemCountScrollPanelGroup for each distinct non-default group name and one
 * LevelItemCountScrollPanelItem for each registered item. It adds them to a scroll panel with each
 * group followed by its items and numbers them in that order. Groups call back into SetPos
 * whenever they open or close, and SetPos restacks only the visible rows. All counts live in
 * CurrentLevel.ItemRegister, which the rows and the Max All and Zero All buttons write to
 * directly.
 */
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Dialogs {
    public class LevelItemCountDialog : vxDialogBase {

        public vxScrollPanel ScrollPanel;
        vxButtonControl Btn_ZeroAll;
        vxButtonControl Btn_MaxAll;

        /// <summary>
        /// Casts the engine's active scene on every access, so the dialog must only be open while a
        /// ChaoticBaseLevelScene is current; any other scene type makes this cast throw.
        /// </summary>
        public ChaoticBaseLevelScene CurrentLevel => (ChaoticBaseLevelScene)Engine.CurrentScene;

        /// <summary>
        /// Index of the last clicked row in ScrollPanel.Items, or -1 until a row has been clicked.
        /// </summary>
        int CurrentlySelected = -1;
        Vector4 Margin = new Vector4(0);
        public LevelItemCountDialog() : base("Item Count", vxEnumButtonTypes.OK) {

        }

        public override void LoadContent() {
            base.LoadContent();

            // The panel is inset by one padding on each side and starts two paddings below the top
            // of the GUI area; its height drops the OK button's height plus four vertical paddings
            // so the list ends above the bottom button row.
            Rectangle Rect = new Rectangle((int)(ArtProvider.GUIBounds.X + ArtProvider.Padding.X), (int)(ArtProvider.GUIBounds.Y+ ArtProvider.Padding.Y*2), ArtProvider.GUIBounds.Width - (int)ArtProvider.Padding.X *2, ArtProvider.GUIBounds.Height - OKButton.Bounds.Height - (int)ArtProvider.Padding.Y * 4);

            ScrollPanel = new vxScrollPanel(Engine, Rect.Location.ToVector2(),Rect.Width, Rect.Height);
            InternalGUIManager.Add(ScrollPanel);

            Point ButtonSize = new Point(vxGUITheme.ArtProviderForButtons.DefaultWidth, vxGUITheme.ArtProviderForButtons.DefaultHeight);

            Rectangle Bounds = ArtProvider.GUIBounds;

            // These starting positions near the top right are replaced on every Draw, which moves
            // both buttons onto the OK button's row.
            Btn_ZeroAll = new vxButtonControl(Engine, "Zero All", new Vector2(Bounds.Right - ButtonSize.X - vxLayout.GetScaledSize(ArtProvider.Padding.X * vxLayout.GetScaledSize(2)), Bounds.Top + ArtProvider.Padding.Y * 2));
            Btn_ZeroAll.Clicked += Btn_ZeroAll_Clicked;
            InternalGUIManager.Add(Btn_ZeroAll);
            Btn_ZeroAll.IsShadowVisible = true;
            Btn_MaxAll = new vxButtonControl(Engine,"Max All", new Vector2(Bounds.Right - ButtonSize.X - Btn_ZeroAll.Width - vxLayout.GetScaledSize(ArtProvider.Padding.X) * vxLayout.GetScaledSize(3),Bounds.Top + ArtProvider.Padding.Y*2));
            Btn_MaxAll.Clicked += Btn_MaxAll_Clicked;
            Btn_MaxAll.IsShadowVisible = true;
            InternalGUIManager.Add(Btn_MaxAll);

            int valueIndex = 0;
            // Collecting the available group types from the level into a dictionary
            Dictionary<string, LevelItemCountScrollPanelGroup> GroupsDictionary = new Dictionary<string, LevelItemCountScrollPanelGroup>();
            // Keys are item type names and values are group names; the Default group gets no
            // header, and repeated group names share one header.
            foreach (KeyValuePair<string,string> pair in CurrentLevel.ItemGroupTypeRegister) {
                if(pair.Value != CoreItemTypeGroup.Default.ToString()) {
                    if (!GroupsDictionary.ContainsKey(pair.Value.ToString())) {
                        var group = new LevelItemCountScrollPanelGroup(Engine, this, pair.Value);
                        GroupsDictionary.Add(pair.Value, group);
                    }
                }

            }
            //Adding Items to the Scroll panel
            foreach(KeyValuePair<object,LevelItemStats> itemtype in CurrentLevel.ItemRegister) {
                // Every other item must map to a group that got a header above, otherwise the
                // GroupsDictionary lookup throws.
                if (itemtype.Key.ToString() != CoreItemType.Item_None.ToString()) {
                    var itemtypeAsString = CurrentLevel.ItemGroupTypeRegister[itemtype.Key.ToString()];
                    var item = new LevelItemCountScrollPanelItem(Engine, itemtype.Value.ItemType.ToString(), GroupsDictionary[itemtypeAsString]);                
                    // Only item rows subscribe to selection; clicking a group header's arrow
                    // toggles the group instead.
                    item.Clicked += GetHighlitedItem;
                    GroupsDictionary[itemtypeAsString].GroupItems.Add(item);
                }
            }

            // Adding Groups and Items to the ScrollPanel
            foreach (KeyValuePair<string, LevelItemCountScrollPanelGroup> group in GroupsDictionary) {
                ScrollPanel.AddItem(group.Value);
                group.Value.Index = valueIndex;
                valueIndex++;

                foreach (var item in group.Value.GroupItems) {
                    ScrollPanel.AddItem(item);
                    item.IsVisible = false;
                    item.Index = valueIndex;
                    valueIndex++;
                }
            }

            // At this point only the group headers are visible, so the first layout stacks headers
            // alone.
            SetPos();
        }

        /// <summary>
        /// Walks the rows in list order and stacks the visible ones downward from the panel
        /// padding, skipping hidden rows entirely. Item rows are indented by 25 scaled pixels,
        /// pulled up 2 pixels, and narrowed to their group's width minus that indent.
        /// </summary>
        public void SetPos() {
            Vector2 prevItemPos = new Vector2(0, 0);
            for (int i = 0; i < ScrollPanel.Items.Count; i++) {
                var item = ScrollPanel.Items[i];
                if(item.IsVisible == true) {
                    Vector2 extraxXOffset = new Vector2();
                    if (item is LevelItemCountScrollPanelItem) {
                        int indentation = vxLayout.GetScaledSize(25);
                        extraxXOffset = new Vector2(indentation, -2);
                        item.Width = ((LevelItemCountScrollPanelItem)item).Group.Width - indentation;
                    }
                    item.Position = prevItemPos + ScrollPanel.Padding + extraxXOffset;
                    item.OriginalPosition = item.Position;
                    // With a row height of 84 and Padding.Y of 8, a header advances the next row
                    // by 92 and an item row by 90, because of its -2 offset.
                    prevItemPos += Vector2.UnitY * (item.Height + ScrollPanel.Padding.Y + extraxXOffset.Y);
                    item.ResetLayout();
                }
            }
            // Recomputes the scroll range for the new total height and scrolls back to the top.
            ScrollPanel.SetScrollLength();
            ScrollPanel.OnPanelScroll(0);
        }

        public override void Draw() {
            // Runs every frame before the base draw: Max All sits at the left edge and Zero All
            // one padding to its right, both level with the OK button.
            Btn_MaxAll.Position = new Vector2(ArtProvider.GUIBounds.Left + ArtProvider.Padding.X, OKButton.Position.Y);
            Btn_ZeroAll.Position = new Vector2(ArtProvider.GUIBounds.Left + ArtProvider.Padding.X *2 + Btn_MaxAll.Width, OKButton.Position.Y);
            base.Draw();
        }

        /// <summary>
        /// 99 is the same upper bound that each row's Draw clamps to.
        /// </summary>
        private void Btn_MaxAll_Clicked(object sender, vxGuiItemClickEventArgs e) {
            foreach (KeyValuePair<object, LevelItemStats> item in CurrentLevel.ItemRegister) {
                item.Value.TotalAllowed = 99;
            }
        }
        /// <summary>
        /// A zero count also disables each row's remove button on that row's next Draw.
        /// </summary>
        private void Btn_ZeroAll_Clicked(object sender, vxGuiItemClickEventArgs e) {
            foreach (KeyValuePair<object, LevelItemStats> item in CurrentLevel.ItemRegister) {
                item.Value.TotalAllowed = 0;
            }
        }

        /// <summary>
        /// Clears the selection on every row, then selects the clicked one by its Index; only
        /// selected item rows draw their add and remove buttons.
        /// </summary>
        public void GetHighlitedItem(object sender, vxGuiItemClickEventArgs e) {
            foreach (var item in ScrollPanel.Items) {
                ((vxScrollPanelItem)item).UnSelect();
            }            
            vxScrollPanelItem castItem = (vxScrollPanelItem)ScrollPanel.Items[e.GUIitem.Index];
            castItem.ThisSelect();
            CurrentlySelected = e.GUIitem.Index;
        }

        public override void OnCancelButtonClicked(object sender, vxGuiItemClickEventArgs e) {
            ExitScreen();
        }
    }
}
