/*
 * Drives the running game's title menus through the shared GameRunner and checks which address
 * each page asks the platform to open, by reading the player profile's OpenedURLs after each
 * press. Each screen is closed before the next is opened, because every lookup takes the topmost
 * screen.
 */
using System.Linq;
using ChaoticWorkshop.BaseGame;
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Profile;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Menus;
using Xunit;

namespace ChaoticWorkshop.Tests
{
    /// <summary>The upgrade screen, the store page and the credits and mod-kit pages, which the platform records.</summary>
    [Collection("game")]
    public class UpgradeTests
    {
        readonly GameRunner runner;

        public UpgradeTests(GameRunner runner)
        {
            this.runner = runner;
            runner.BackToMainMenu();
        }

        [Fact]
        public void GoProOpensTheUpgradeAndStoreAndTheCreditsAndModKitPagesOpen()
        {
            // The list is kept and read again after each press, and the checks look at its last
            // element, so each check must come straight after the press that should add an
            // address.
            var urls = ((vxPlayerProfile)vxPlatform.Player).OpenedURLs;

            // The start screen's Go Pro button (top left) → the upgrade screen → its store button.
            runner.Click(new Vector2(20, 20));
            var upgrade = runner.Top<UpgradeScreen>();
            Assert.NotNull(upgrade);
            upgrade.InternalGUIManager.Items.OfType<vxButtonImageControl>().Single().Select();
            Assert.Equal("store://" + ID.StoreFullVersion, urls.Last());
            upgrade.OKButton.Select();
            // Closing takes frames, so the test steps the game until the upgrade screen leaves the
            // stack before it looks for the main menu.
            Assert.True(runner.RunUntil(() => runner.Top<UpgradeScreen>() == null));

            // Options → Credits.
            runner.Top<MainMenuBaseScreen>().MenuEntries.First(e => e.Text == "Options").Select();
            runner.Top<vxSettingsMenuScreen>().MenuEntries.First(e => e.Text == "Credits").Select();
            Assert.Contains("credits", urls.Last());
            runner.Top<vxSettingsMenuScreen>().OnCancel(PlayerIndex.One);

            // The mod kit: from the mod manager (the game's OnGetModSDK) and from the workshop dialog.
            runner.Top<MainMenuBaseScreen>().MenuEntries.First(e => e.Text == "Workshop").Select();
            var workshop = runner.Top<WorkshopSelectScreen>();
            workshop.MenuEntries.First(e => e.Text == "Mods").Select();
            runner.Frames(5);
            var mods = runner.Top<vxModManagerDialog>();
            mods.InternalGUIManager.Items.OfType<vxButtonControl>().First(b => b.Text == "Get Mod SDK").Select();
            Assert.EndsWith("chaoticworkshop-modkit", urls.Last());
            mods.OKButton.Select();
            workshop.MenuEntries.First(e => e.Text == "Blueprints").Select();
            runner.Frames(5);
            var blueprints = runner.Top<SteamWorkshopsDialog>();
            // The blueprints dialog's address is not pinned down here, so the check only counts
            // that the press added exactly one entry.
            int count = urls.Count;
            blueprints.InternalGUIManager.Items.OfType<vxButtonControl>().First(b => b.Text == "Get the Mod SDK!").Select();
            Assert.Equal(count + 1, urls.Count);
            blueprints.OKButton.Select();
            workshop.OnCancel(PlayerIndex.One);
            // Waits until the main menu is the active top screen and no scene is still exiting, so
            // the next test starts from a settled stack.
            Assert.True(runner.RunUntil(() => runner.Top<MainMenuBaseScreen>() is MainMenuBaseScreen m && m.IsActive && !vxSceneManager.GetScenes().Any(s => s.IsExiting)));
        }
    }
}
