/*
 * Shows one level criterion as a scroll-panel row: a square button holding the criterion's item
 * icon, with the item's name beside it. Clicking an empty criterion opens the level toolbox and
 * writes the chosen item key back into the criterion. Clicking a filled criterion sets a flag that
 * the next Update turns into an Update/Delete message box. Delete removes the criterion from its
 * owning entity's list and rebuilds that panel. Draw also positions and updates the child controls
 * every frame.
 */
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Input.Events;
using VerticesEngine.Screens.Async;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Events;
using ChaoticWorkshop.SDK.UI;

using Microsoft.Xna.Framework.Media;


namespace ChaoticWorkshop.BaseGame
{
    public class CriteriaScrollBarGuiItem : vxScrollPanelItem
    {
        /// <summary>
        /// This is resolved on every access, so it always follows whichever scene is current.
        /// </summary>
        public ChaoticBaseLevelScene CurrentLevel { get { return ((ChaoticBaseLevelScene)Engine.CurrentScene); } }
        /// <summary>
        /// Child controls that Draw moves, updates and draws; the trigger button is the only entry
        /// added.
        /// </summary>
        private List<vxGUIControlBaseClass> GUIItemList = new List<vxGUIControlBaseClass>();
        vxButtonImageControl guiTriggerType;
        LevelCriteria LevelCriteria;
        /// <summary>
        /// A click sets this and Update clears it after showing the message box, so one click
        /// produces one box.
        /// </summary>
        Boolean showEditScreen = false;
        public CriteriaScrollBarGuiItem(vxEngine Engine, LevelCriteria LevelCriteria) : base(Engine, "", Vector2.Zero, null, 0)
        {
           
            Height = 72;
            Width = 1000;


            this.Engine = Engine;
            this.LevelCriteria = LevelCriteria;

            // The button is a square as tall as the row, 72 by 72.
            guiTriggerType = new vxButtonImageControl(Engine, Vector2.Zero,LevelCriteriaBaseEntity.AddCriteriaPropertyTexture, LevelCriteriaBaseEntity.AddCriteriaPropertyTexture_Hover, Height, Height);
            guiTriggerType.Position = Position + guiTriggerType.OriginalPosition;
            guiTriggerType.Clicked += GuiTriggerType_Clicked;
            GUIItemList.Add(guiTriggerType);

            Font = vxInternalAssets.Fonts.MenuFont;

            foreach (vxGUIControlBaseClass c in GUIItemList)
            {
                c.Font = Font;
            }

        }

        private void GuiTriggerType_Clicked(object sender, vxGuiItemClickEventArgs e)
        {

            
            // ItemType holds a string key, and the Item_None name marks a criterion whose item has
            // not been chosen yet.
            if(LevelCriteria.ItemType != ItemTypes.Item_None.ToString())
            {
                showEditScreen = true;
            }
            else
            {
                OpenToolBox();
            }
            
        }

        private void OpenToolBox()
        {
            CurrentLevel.PropertiesTabControl.CloseAllTabs();
            CurrentLevel.AddItem = false;
            CurrentLevel.ToggleToolbox();
            // Every call subscribes again, and the handler unsubscribes itself once the toolbox
            // returns a key.
            CurrentLevel.ToolBoxReturned += vxEngine_CurrentLevel_ToolBoxReturned;
        }

        private void vxEngine_CurrentLevel_ToolBoxReturned(object sender, ToolBoxReturnedEventArgs e)
        {
            // When there is no criterion, the handler changes nothing and stays subscribed.
            if(LevelCriteria != null)
            {
                // The returned toolbox key becomes the criterion's item, which Draw then uses to
                // look up the name and icon.
                LevelCriteria.ItemType = e.Key;
                guiTriggerType.HoverButtonImage = LevelCriteriaBaseEntity.AddCriteriaPropertyTexture_Hover;

                CurrentLevel.AddItem = false;
                CurrentLevel.ToolBoxReturned -= vxEngine_CurrentLevel_ToolBoxReturned;
                CurrentLevel.PropertiesTabPage.Open();

            }

        }



        public override void Update() {

            base.Update();

            if (showEditScreen)
            {
                showEditScreen = false;
                vxMessageBox messageBox = new vxMessageBox("Edit or Delete Criteria?", "Edit Criteria");

                vxSceneManager.AddScene(messageBox);

                messageBox.OKButton.Text = "Update";
                messageBox.CancelButton.Text = "Delete";

                // Update reopens the toolbox, so the item is replaced through the same return
                // handler.
                messageBox.Accepted += (e, h) => { OpenToolBox(); };
                messageBox.Cancelled += (e, h) => {

                    // Delete drops this criterion from its owning entity, and the panel rebuild
                    // removes this row.
                    LevelCriteria.CriteriaEntity.CriteriaList.Remove(LevelCriteria);
                    LevelCriteria.CriteriaEntity.RefreshCriteriaCrollPanel();

                };
            }

        }

        public override void Draw()
        {

            // update the gui item list
            foreach (vxGUIControlBaseClass guiControl in GUIItemList)
            {
                // Children keep their offsets in OriginalPosition, so they follow the row as the
                // panel scrolls; they are also updated here rather than in Update.
                guiControl.Position = Position + guiControl.OriginalPosition;
                guiControl.Update();
                guiControl.Alpha = Alpha;
            }

            


            // set the up the state of this panel item.
            Theme.SetState(this);

            // draw a background...
            vxGraphics.SpriteBatch.Draw(DefaultTexture, Bounds, Color.Black);
            // The themed fill is drawn over the black fill using the GetBorder(-2) rectangle.
            vxGraphics.SpriteBatch.Draw(DefaultTexture, Bounds.GetBorder(-2), Theme.Background.Color);


            if (ButtonImage != null)
                vxGraphics.SpriteBatch.Draw(ButtonImage, new Rectangle((int)(Position.X + Padding.X), (int)(Position.Y + Padding.Y), (int)(Height - (Padding.X * 2)), (int)(Height - (Padding.Y * 2))), Color.White);



            Font = vxGUITheme.Fonts.FontSmall;

            // Looks up the display name of the criterion's item in the level's item register.
            var strValue = CurrentLevel.ItemRegister[LevelCriteria.ItemType].Name;
            // This is the text width left after the square button and four paddings.
            var maxWith = Bounds.Width - (Height + Padding.X * 4);

            // crop the text to fit 
            if (Font.MeasureString(strValue).X > maxWith)
            {
                // Finds the first prefix length i whose measured width exceeds the limit, then
                // keeps those i characters plus "...". For example, if 12 characters measure 104
                // against a limit of 100, the first 12 characters are kept.
                for (int i = 0; i < strValue.Length; i++)
                {
                    var trimmed = strValue.Substring(0, i);

                    if (Font.MeasureString(trimmed).X > maxWith)
                    {
                        strValue = strValue.Substring(0, i) + "...";
                        break;
                    }
                }
            }

            // Name
            vxGraphics.SpriteBatch.DrawString(Font, strValue, new Vector2((int)Position.X + Height + 15, (int)(Position.Y + 15)), Color.White);

            // A black square behind the button gives the icon a dark base.
            SpriteBatch.Draw(DefaultTexture, guiTriggerType.Bounds, Color.Black);
            // Draw the GUI Item List
            foreach (vxGUIControlBaseClass guiControl in GUIItemList)
            {
                guiControl.Draw();
            }

            // The item icon is drawn last, inside the button's bordered bounds, so it sits on top
            // of the button image.
            ChaoticBaseSandboxEntity.DrawIcon(Engine, LevelCriteria.ItemType, guiTriggerType.Bounds.GetBorder(-2), true, 1f, true);

        }
    }
}
