/*
 * Drives the running game through its menus as a player would: each test selects entries, presses
 * keys or clicks buttons, then steps frames through the shared runner until the expected screen is
 * on top or gone. Open and Close wrap that act-then-wait pattern and fail with the screen's type
 * name if RunUntil gives up. All classes in the "game" collection share one runner, so Dispose
 * returns to the main menu after every test. Tests that touch global state, such as the Exiting
 * handler, the purchase flag or the banner ad, restore it in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SpaceEscape.UI;
using VerticesEngine;
using VerticesEngine.Monetization.Ads;
using VerticesEngine.Monetization.Purchases;
using VerticesEngine.Profile;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.MessageBoxs;
using Xunit;

namespace SpaceEscape.Tests
{
    /// <summary>
    /// The xUnit collection runs these classes one after another and hands them the same
    /// GameRunner, since they all drive a single game.
    /// </summary>
    [Collection("game")]
    public class MenuTests : IDisposable
    {
        readonly GameRunner runner;

        public MenuTests(GameRunner runner) => this.runner = runner;

        public void Dispose() => runner.BackToMainMenu();

        /// <summary>
        /// Single throws if no entry, or more than one, has this text, so a renamed or duplicated
        /// label fails here.
        /// </summary>
        vxMenuEntry Entry(vxMenuBaseScreen menu, string text) => menu.MenuEntries.Single(e => e.Text == text);

        /// <summary>
        /// Returns the T found after waiting, not one captured earlier, since the top screen is
        /// re-read once it is active.
        /// </summary>
        T Open<T>(Action select) where T : vxBaseScene
        {
            select();
            Assert.True(runner.RunUntil(() => runner.Top<T>()?.IsActive == true), typeof(T).Name + " did not open");
            return runner.Top<T>();
        }

        void Close<T>(Action close) where T : vxBaseScene
        {
            close();
            // Closing counts only once Top<T> returns null; a screen that stays listed but
            // inactive fails.
            Assert.True(runner.RunUntil(() => runner.Top<T>() == null), typeof(T).Name + " did not close");
        }

        [Fact]
        public void TutorialsShowTheSlidesTheEnemiesAndThePowerUps()
        {
            var menu = runner.Top<MainMenuScreen>();
            var tutorials = Open<HowToPlayScreen>(() => Entry(menu, "Tutorials").Select());
            var slide = Open<TutorialBaseScreen>(() => tutorials.MenuEntries[0].Select());
            // Walks the slides one click at a time, and each step must raise the index by exactly
            // one, so a click that skips or repeats a slide fails.
            while (slide.SlideIndex < slide.MaxSlide)
            {
                int index = slide.SlideIndex;
                slide.NextSlide_Clicked(null, null);
                Assert.True(runner.RunUntil(() => runner.Top<TutorialBaseScreen>()?.SlideIndex == index + 1));
                // Re-read in case the next slide is shown by another screen instance.
                slide = runner.Top<TutorialBaseScreen>();
            }
            // The loop stops at MaxSlide, which must be 4: five slides, indices 0 to 4.
            Assert.Equal(4, slide.SlideIndex);
            Close<TutorialBaseScreen>(() => slide.OnCancelButtonClicked(null, null));

            var enemies = Open<EnemiesDialog>(() => tutorials.MenuEntries[1].Select());
            Assert.Equal(4, enemies.ScrollPanel.Items.Count);
            Close<EnemiesDialog>(() => enemies.OKButton.Select());
            var powerUps = Open<PowerUpsDialog>(() => tutorials.MenuEntries[2].Select());
            Assert.Equal(6, powerUps.ScrollPanel.Items.Count);
            Close<PowerUpsDialog>(() => powerUps.OKButton.Select());
            // The fourth entry acts as Back and removes the tutorials screen.
            Close<HowToPlayScreen>(() => tutorials.MenuEntries[3].Select());
        }

        [Fact]
        public void SettingsMultiplayerDiscordAndBackFromTheMainMenu()
        {
            var menu = runner.Top<MainMenuScreen>();
            var settings = Open<vxSettingsMenuScreen>(() => Entry(menu, "Settings").Select());
            Close<vxSettingsMenuScreen>(() => runner.Press(Keys.Escape));

            var comingSoon = Open<vxMessageBox>(() => Entry(menu, "Multiplayer").Select());
            Assert.Equal("Multiplayer Coming Soon!", comingSoon.Title);
            Close<vxMessageBox>(() => comingSoon.OKButton.Select());
            // OK on the coming-soon box must have recorded a link in the profile's OpenedURLs
            // list.
            Assert.Contains("https://twitter.com/WeldebexEdge", ((vxPlayerProfile)vxPlatform.Player).OpenedURLs);

            menu.UIManager.Items.OfType<SocialDiscordButton>().Single().Select();
            Assert.Contains("https://discord.example/invite", ((vxPlayerProfile)vxPlatform.Player).OpenedURLs);

            // Back asks before the game quits (the tests' game keeps running frame by frame).
            var quit = Open<vxMessageBox>(() => runner.Press(Keys.Escape));
            Assert.Equal("Exit?", quit.Title);
            Close<vxMessageBox>(() => quit.CancelButton.Select());
            bool exiting = false;
            // Exiting is watched instead of letting the process end; the handler is removed in
            // finally so it never outlives this test.
            EventHandler<ExitingEventArgs> onExiting = (s, e) => exiting = true;
            runner.Game.Exiting += onExiting;
            try
            {
                // Escape opens a fresh Exit? box, and OK on it must raise Exiting.
                Close<vxMessageBox>(() => Open<vxMessageBox>(() => runner.Press(Keys.Escape)).OKButton.Select());
                Assert.True(exiting);
            }
            finally
            {
                runner.Game.Exiting -= onExiting;
            }
        }

        [Fact]
        public void PauseResumesOrOpensTutorialsAndSettings()
        {
            var level = runner.StartRun(0);
            var pause = Open<PauseScreen>(() => runner.Press(Keys.Escape));
            Assert.True(level.IsPaused);
            // OnCancel on each sub-screen must hand control back to the pause screen.
            Close<HowToPlayScreen>(() => Open<HowToPlayScreen>(() => pause.MenuEntries[1].Select()).OnCancel(PlayerIndex.One));
            Close<vxSettingsMenuScreen>(() => Open<vxSettingsMenuScreen>(() => pause.MenuEntries[2].Select()).OnCancel(PlayerIndex.One));
            Close<PauseScreen>(() => pause.MenuEntries[0].Select());
            // Resuming is waited on, since the level is unpaused only after frames run.
            Assert.True(runner.RunUntil(() => !level.IsPaused));
            runner.LeaveRun();
        }

        [Fact]
        public void UpgradeEndsInThePurchaseErrorAndABoughtRemoveAdsHidesTheBanner()
        {
            var menu = runner.Top<MainMenuScreen>();
            Assert.True(vxAdManager.BannerAd.IsVisible);
            Entry(menu, "Remove Ads").Select();
            // Buying fails here and is reported as a red notification; the banner is unaffected.
            Assert.Contains(vxNotificationManager.Notifications, n => n.Text == "Purchasing is not available" && n.Colour == Color.Red);

            var removeAds = vxInAppProductManager.Instance.GetProduct(InAppProductTypes.GoAddFree);
            try
            {
                // A completed purchase marks the product bought and must hide the banner.
                vxInAppProductManager.Instance.CompletePurchase(InAppProductTypes.GoAddFree);
                Assert.False(vxAdManager.BannerAd.IsVisible);
            }
            finally
            {
                // IsPurchased is reset through reflection and the banner shown again, so later
                // tests start with ads on.
                typeof(vxInAppProduct).GetProperty(nameof(vxInAppProduct.IsPurchased)).SetValue(removeAds, false);
                vxAdManager.BannerAd.Show();
            }
        }
    }
}
