/*
 * Screen where the player picks a ship before a match. LoadContent fills a list of ship keys and
 * builds one slider entry per key, using the list position as the entry index. Two ships are added
 * only when the cloud config has their flag set to true. Confirming by the OK button, gamepad A or
 * Enter maps the slider's selected index back into that list. If the ship is unlocked, it loads
 * the level scene for the game play type given to the constructor; a locked ship raises a red
 * notification instead.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.Input;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Controls;
using VerticesEngine.Graphics;
using VerticesEngine.UI.Events;
using VerticesEngine.AppDash;
namespace SpaceEscape.UI
{
    public class ShipSelectSliderUIScreen : vxMenuBaseScreen
    {
        private BaseSliderControl slider;
        private vxNetworkGameType networkGameType;
        private GamePlayType GamePlayType;
        /// <summary>
        /// Decides only whether the Back button is added; the button is created either way.
        /// </summary>
        bool HasBackButton = true;
        private List<ShipsKeys> ships = new List<ShipsKeys>();

        //Menu/ShipSelection
        public ShipSelectSliderUIScreen(GamePlayType GamePlayType, vxNetworkGameType networkGameType, bool HasBackButton = true) : base("Menu/ShipSelection")
        {
            this.HasBackButton = HasBackButton;

            this.GamePlayType = GamePlayType;
            this.networkGameType = networkGameType;
        }

        public override void LoadContent()
        {
            base.LoadContent();

            slider = new BaseSliderControl("Menu/ChooseShip");
            UIManager.Add(slider);

            // This order is the slider order; OkBtn_Clicked indexes this list with
            // slider.SelectedIndex, so entries and list must stay in step.
            ships.Add(ShipsKeys.MarkTwo);
            ships.Add(ShipsKeys.RazorBack);
            ships.Add(ShipsKeys.TheBeast);
            ships.Add(ShipsKeys.Icaris);
            ships.Add(ShipsKeys.Javelins);
            ships.Add(ShipsKeys.BlueArrow);
            ships.Add(ShipsKeys.Hornet);

            // A missing config key and a false value both leave the ship out.
            if(AppDashManager.CloudConfig.TryGetConfig(ConficKeys.isShipEnabled_Spiker, out bool isSpikerEnabled))
            {
                if(isSpikerEnabled)
                {
                    ships.Add(ShipsKeys.Spiker);
                }
            }

            if (AppDashManager.CloudConfig.TryGetConfig(ConficKeys.isShipEnabled_Lifter, out bool isLifterEnabled))
            {
                if (isLifterEnabled)
                {
                    ships.Add(ShipsKeys.Lifter);
                }
            }

            int i = 0;
            foreach (ShipsKeys shipsKeys in ships)
            {
                // i matches the ship's position in the list, which the selected-index lookup
                // relies on.
                var item = new ShipSelectSliderUIItem(slider, shipsKeys, i);
                item.Clicked += Item_Clicked;
                AddUIItem(item);
                i++;
            }

            var okBtn = new vxButtonControl("Misc/Action/OK", new Vector2(8, vxScreen.Height - vxButtonControl.DefaultHeight - 8));
            // Replaces the constructor position: OK sits a scaled 32 px right of the slider
            // centre, below the slider.
            okBtn.Position = new Vector2(slider.Bounds.Center.X + vxLayout.Scale.X * 32, slider.Bounds.Bottom + okBtn.Height);
            AddUIItem(okBtn);
            okBtn.Clicked += OkBtn_Clicked;

            var btnCancel = new vxButtonControl("Menu/Action/Back", new Vector2(vxScreen.Width - vxButtonControl.DefaultWidth - 8, vxScreen.Height - 64));
            // Back is mirrored to the left of the slider centre, at the same height as OK.
            btnCancel.Position = new Vector2(slider.Bounds.Center.X - btnCancel.Width - vxLayout.Scale.X * 32, slider.Bounds.Bottom + btnCancel.Height);
            btnCancel.Clicked += CancelBtn_Clicked;
            if(HasBackButton)
            {
                AddUIItem(btnCancel);
            }
            
        }

        private void CancelBtn_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            OnCancel(PlayerIndex.One);
        }

        private void OkBtn_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            ShipsKeys selectedValue = ships[slider.SelectedIndex];
            LaunchSession(selectedValue);
        }

        private void Item_Clicked(object sender, vxGuiItemClickEventArgs e)
        {

        }

        public override void Update()
        {
            base.Update();

            // Keyboard and gamepad confirm reuse the OK handler; it reads neither argument, so
            // null is passed for both.
            if (vxInput.IsNewButtonPressed(Buttons.A) || vxInput.IsNewKeyPress(Keys.Enter))
            {
                OkBtn_Clicked(null, null);
            }
        }

        private void LaunchSession(ShipsKeys selectedShipsKeys)
        {
            var progress = PlayerGameProgress.Instance;

            // Unlock is checked at launch, not only when the entries are built.
            if (progress.CheckUnlockedCriteria(selectedShipsKeys))
            {
                switch (GamePlayType)
                {
                    // TowerEScape loads no scene, so confirming in that mode stays on this screen.
                    case GamePlayType.TowerEScape:
                        break;
                    case GamePlayType.MissileRace:

                        // Only the missile race receives the network game type.
                        vxSceneManager.LoadScene(new Level01MissileRaceScene(selectedShipsKeys, networkGameType));
                        break;

                    case GamePlayType.DogFight:

                        vxSceneManager.LoadScene(new Level02DogFightModeScene(selectedShipsKeys));

                        break;
                    case GamePlayType.Insane:

                        vxSceneManager.LoadScene(new Level03InsaneModeScene(selectedShipsKeys));

                        break;
                }
            }
            else
            {
                vxNotificationManager.Show(vxLocalizer.GetText("Ship/Status/Locked"), Color.Red);
            }
           
        }
    }
}
