/*
 * Checks the game's first screens: frames run until the main menu is on top, and the menu must
 * come after the moving background in the scene list. The test then checks the entries in order
 * and watches the background's ship keep climbing behind the menu.
 */
using System.Linq;
using VerticesEngine;
using Xunit;

namespace SpaceEscape.Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly GameRunner runner;

        /// <summary>
        /// No Dispose: this test only reads and never leaves the main menu.
        /// </summary>
        public StartTests(GameRunner runner) => this.runner = runner;

        [Fact]
        public void StartShowsMainMenuOverTheMovingBackground()
        {
            Assert.True(runner.RunUntil(() => runner.Top<MainMenuScreen>() != null));
            var scenes = vxSceneManager.GetScenes().ToList();
            var menu = runner.Top<MainMenuScreen>();
            var background = runner.Top<MainMenuBackgroundScreen>();
            Assert.NotNull(background);
            // Later in the scene list means drawn over the background.
            Assert.True(scenes.IndexOf(menu) > scenes.IndexOf(background));
            Assert.Equal(new[] { "Play", "Multiplayer", "Leaderboards", "Tutorials", "Settings", "Remove Ads" },
                menu.MenuEntries.Select(e => e.Text));
            Assert.NotNull(PlayerGameProgress.Instance);

            // The backdrop keeps playing behind the menu: its ship climbs.
            float before = background.LocalPlayerShip.Position.Y;
            runner.Frames(30);
            Assert.True(background.LocalPlayerShip.Position.Y < before);
        }
    }
}
