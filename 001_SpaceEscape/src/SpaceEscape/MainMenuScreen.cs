/*
 * Runs the main menu. LoadContent builds the menu entries and a Discord button, OnFirstUpdate does
 * one-time session and ad setup, and the entry handlers push follow-on screens or message boxes.
 * Two static flags are shared across instances, so the session event and ad initialisation happen
 * once per process even if the menu is rebuilt. The upgrade entry and part of the ad setup depend
 * on whether the ad-free product is purchased. Cancelling asks for confirmation before the whole
 * game exits.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using VerticesEngine;
using VerticesEngine.AppDash;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Input.Events;
using VerticesEngine.Monetization.Ads;
using VerticesEngine.Monetization.Purchases;
using VerticesEngine.Profile;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.UI.Menus;
using SpaceEscape.UI;

namespace SpaceEscape
{
    // The main menu screen is the first thing displayed when the game starts up.
    public class MainMenuScreen : vxMenuBaseScreen
    {
        /// <summary>
        /// Static, so it outlives any one MainMenuScreen. Once it is true, later instances skip ad
        /// initialisation in OnFirstUpdate.
        /// </summary>
        private static bool areAdsRunning = false;

        #region Fields

        /// <summary>
        /// Static as well. It is cleared on the first OnFirstUpdate, so the session event is logged
        /// only once per process.
        /// </summary>
        private static bool isFirstLaunch = true;
        vxMenuEntry playGameMenuEntry;
        vxMenuEntry multiPlayerMenuEntry;
        vxMenuEntry howToPlayMenuEntry;
        vxMenuEntry optionsMenuEntry;
        vxMenuEntry leaderboardsMenuEntry;
        vxMenuEntry upgradeMenuEntry;
        vxMenuEntry exitMenuEntry;
        UI.SocialDiscordButton discordButton;
        #endregion

        #region Initialization

        public MainMenuScreen() : base("Game/Core/GameName")
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();

            int w = vxLayout.GetScaledSize(350);
            int h = vxLayout.GetScaledSize(64);

            // Anchors the button near the bottom-right: screen size minus one button width and two
            // button heights, minus a scaled margin of 32 across and 64 down. With unscaled sizes
            // on a 1920x1080 screen, the top-left lands at (1920-350-32, 1080-128-64) = (1538,
            // 888).
            discordButton = new UI.SocialDiscordButton(new Vector2(vxScreen.Width, vxScreen.Height)- new Vector2(w, h*2) - vxLayout.GetScaledSize(32, 64), w, h) ;
            UIManager.Add(discordButton);

            playGameMenuEntry = new vxMenuEntry(this, "Menu/Play");
            multiPlayerMenuEntry = new vxMenuEntry(this, "Menu/Multiplayer");

            howToPlayMenuEntry = new vxMenuEntry(this, "Menu/Tutorials");
            optionsMenuEntry = new vxMenuEntry(this, "Menu/Settings");

            leaderboardsMenuEntry = new vxMenuEntry(this, "Profile/Leaderboards");

            // The upgrade entry is always created and wired, but it is only listed further down
            // when the ad-free product isn't owned.
            upgradeMenuEntry = new vxMenuEntry(this, "Game/Misc/UpgradeText");
            upgradeMenuEntry.Selected += UpgradeMenuEntry_Selected;
            exitMenuEntry = new vxMenuEntry(this, "Menu/Exit");

            playGameMenuEntry.Selected += PlayGameMenuEntry_Selected;

            multiPlayerMenuEntry.Selected += MultiPlayerMenuEntry_Selected;

            howToPlayMenuEntry.Selected += HowToPlayMenuEntry_Selected;
            leaderboardsMenuEntry.Selected += LeaderboardsMenuEntry_Selected;
            optionsMenuEntry.Selected += OptionsMenuEntry_Selected;
            exitMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(multiPlayerMenuEntry);
            MenuEntries.Add(leaderboardsMenuEntry);
            MenuEntries.Add(howToPlayMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            // Checked every time LoadContent runs, so a rebuilt menu leaves out the upgrade entry
            // once the purchase is recorded.
            if (!vxInAppProductManager.Instance.GetProduct(InAppProductTypes.GoAddFree).IsPurchased)
                MenuEntries.Add(upgradeMenuEntry);

            vxInput.IsCursorVisible = vxInput.InputType == InputType.FreeCursor;
            }

        public override void Update()
        {
            base.Update();
        }

        public override void Draw()
        {
            // While another screen has focus, the button is fully transparent. Otherwise it fades
            // with this screen's transition alpha.
            discordButton.AuxAlpha = otherScreenHasFocus?0: TransitionAlpha;
            base.Draw();
        }

        protected override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
            if (isFirstLaunch)
            {
                // The flag is cleared before logging, so the event isn't sent again by a later
                // menu instance.
                isFirstLaunch = false;
                AppDashManager.Instance.LogEvent("session", new
                {
                    platform = vxPlatform.Platform.ToString().ToLower(),
                    os = vxEngine.PlatformOS.ToString().ToLower()
                });
            }
            if (!areAdsRunning)
            {
                // Owners of the ad-free product skip the banner and interstitial ads. TV builds
                // also skip the banner. The reward ad is initialised in every case.
                if (!vxInAppProductManager.Instance.GetProduct(InAppProductTypes.GoAddFree).IsPurchased)
                {
                    if (!MainGame.IsTV)
                        vxAdManager.InitBanner(ID.AdBannerId);
                    vxAdManager.InitInterstitialAd(ID.AdInterstitialId);
                }
                vxAdManager.InitRewardAd(ID.AdRewardId);
                // Set even when only the reward ad was initialised, so buying ad-free later does
                // not re-run this block.
                areAdsRunning = true;
            }

            // Runs on every first update of a new menu instance, so the sign-in notice can appear
            // more than once per session.
            if (vxPlatform.Player.IsSignedIn)
            {
                vxNotificationManager.Add(new vxNotification("Signed In as: " + vxPlatform.Player.Name, Color.LimeGreen));
            }
        }

        #endregion

        #region Handle Input

        void PlayGameMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // Passes along the player index from the selection event.
            vxSceneManager.AddScene(new GamePlayChoiceScreen(), e.PlayerIndex);
        }

        void MultiPlayerMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {

            vxMessageBox message = new vxMessageBox("Multiplayer is Coming Soon!\n\nFollow Weldebex Edge on Twitter \nto stay in the loop of how you\ncan join the beta!", "Multiplayer Coming Soon!");  
            vxSceneManager.AddScene(message);
            message.OKButton.Text = "Follow";
            message.CancelButton.Text = "Back";
            // The OK button is relabelled "Follow", and accepting opens the external page through
            // the platform player. "Back" attaches nothing extra.
            message.Accepted += (c, p) =>
            {
                Console.WriteLine( "Tweet");
                vxPlatform.Player.OpenURL("https://twitter.com/WeldebexEdge");
            };
        }

        void LeaderboardsMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxSceneManager.AddScene<LeaderboardChoiceScreen>();
        }

        void HowToPlayMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxSceneManager.AddScene(new HowToPlayScreen(), e.PlayerIndex);
        }
        

        void OptionsMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxSceneManager.AddScene(new vxSettingsMenuScreen(), e.PlayerIndex);
        }

        private void UpgradeMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxNotificationManager.Show("Opening Purchasing...", Color.Magenta);
            vxInAppProductManager.Instance.PurchaseItem(InAppProductTypes.GoAddFree);
        }

        /// <summary>
        /// Overrides the base cancel, so both the Exit entry and any cancel input routed here open
        /// a confirmation box instead of leaving at once.
        /// </summary>
        public override void OnCancel(PlayerIndex playerIndex)
        {
            vxMessageBox test;
            test = new vxMessageBox(vxLocalizer.GetText("QuitConfirm")+"\n", vxLocalizer.GetText("Exit") + "?");
            test.Accepted += ConfirmExitMessageBoxAccepted;

            vxSceneManager.AddScene(test, playerIndex);
        }

        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Exits the whole game, not just this screen.
            vxEngine.Instance.Game.Exit();
        }

        #endregion
    }
}
