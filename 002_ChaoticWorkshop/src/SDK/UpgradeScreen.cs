/*
 * A dialog that promotes the full version. LoadContent loads four textures, lays out three
 * image-and-caption rows plus a store button, and relabels the dialog's OK button. The store
 * button opens the store page for ID.StoreFullVersion. Pressing OK runs the base cancel handling,
 * and when the screen was created with GoToMainMenu set, it first starts loading a title screen.
 * All placement goes through vxLayout scaling, so positions follow the current screen scale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using VerticesEngine;
using VerticesEngine.Screens.Async;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;

namespace ChaoticWorkshop.SDK
{
    public class UpgradeScreen : vxDialogBase
    {
        public Texture2D OpenSaveTexture;
        public Texture2D LevelCountTexture;
        public Texture2D UpdatesTexture;
        public Texture2D StoreTexture;
        bool GoToMainMenu;
        public string Text = "";
        public UpgradeScreen(bool GoToMainMenu = false) : base("Upgrade to the Full Version!")
        {
            this.GoToMainMenu = GoToMainMenu;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }
        public override void LoadContent()
        {
            base.LoadContent();

            Text = "Upgrade to get:";

            LevelCountTexture = Engine.Game.Content.Load<Texture2D>("Textures/Gui/upgrade/levels");
            OpenSaveTexture = Engine.Game.Content.Load<Texture2D>("Textures/Gui/upgrade/sandbox");
            UpdatesTexture = Engine.Game.Content.Load<Texture2D>("Textures/Gui/upgrade/updates");
            StoreTexture = Engine.Game.Content.Load<Texture2D>("Textures/Gui/upgrade/store_google");
            // Rows start at a scaled (150,125). Each caption sits a scaled 100 to the right of its
            // image and 10 units lower.
            Vector2 offset = new Vector2(150, 125) * vxLayout.ScaleAvg;
            InternalGUIManager.Add(new vxImage(Engine, LevelCountTexture, offset));
            InternalGUIManager.Add(new vxLabel(Engine, "Unlock access to all 50 levels (and growing) \nand remove ads!", offset + new Vector2(vxLayout.GetScaledSize(100), 10))
            {
                IsShadowVisible = true,
                ShadowOffset = new Vector2(1),
                Scale = vxLayout.ScaleAvg
            });

            // Each following row steps down a scaled 100, while the gap before the store button is
            // a larger scaled 120.
            offset += new Vector2(0, (float)vxLayout.GetScaledSize(100));
            InternalGUIManager.Add(new vxImage(Engine, OpenSaveTexture, offset));
            InternalGUIManager.Add(new vxLabel(Engine, "Open and save your own custom levels in the \nsandbox editor!", offset + new Vector2(vxLayout.GetScaledSize(100), 10))
            {
                IsShadowVisible = true,
                ShadowOffset = new Vector2(1),
                Scale = vxLayout.ScaleAvg
            });

            offset += new Vector2(0, (float)vxLayout.GetScaledSize(100));
            InternalGUIManager.Add(new vxImage(Engine, UpdatesTexture, offset));
            InternalGUIManager.Add(new vxLabel(Engine, "Get new challeneges and \nnew sandbox items to try through ongoing updates!", offset + new Vector2(vxLayout.GetScaledSize(100), 10))
            {
                IsShadowVisible = true,
                ShadowOffset = new Vector2(1),
                Scale = vxLayout.ScaleAvg
            });

            offset += new Vector2(0, (float)vxLayout.GetScaledSize(120));
            // The button is placed at half the dialog's boundary width minus a scaled 270
            // horizontally, and a scaled 20 above the running offset.
            var purchaseBtn = new vxButtonImageControl(Engine,
                offset + new Vector2(GetBoundarySize().X / 2 - vxLayout.GetScaledSize(270), (float)-vxLayout.GetScaledSize(20)),
                StoreTexture, StoreTexture);
            purchaseBtn.IsShadowVisible = true;
            // Width and Height are rescaled from the size the button already has after
            // construction.
            purchaseBtn.Width = vxLayout.GetScaledSize(purchaseBtn.Width);
            purchaseBtn.Height = vxLayout.GetScaledSize(purchaseBtn.Height);
            InternalGUIManager.Add(purchaseBtn);
            // The click handler is attached after the button is added to the manager.
            purchaseBtn.Clicked += StoreButton_Clicked;

            // The OK button now reads as a decline, and it is moved a scaled 200 to the right of
            // its default spot.
            OKButton.Text = "...or not";
            OKButton.Position += new Vector2(200, 0) * vxLayout.ScaleAvg;
        }

        private void StoreButton_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            Engine.Game.OpenStorePage(ID.StoreFullVersion);
        }

        /// <summary>
        /// OK is handled through the base cancel handler, so declining follows the same path as
        /// cancel.
        /// </summary>
        public override void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {
            // The loading screen for a new vxTitleScreen(2) is started before the cancel handling
            // runs.
            if(GoToMainMenu) { vxLoadingScreen.Load(Engine, false, null, new vxTitleScreen(2)); }
            base.OnCancelButtonClicked(sender, e);
        }
    }
}
