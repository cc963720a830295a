/*
 * Checks that going back through the title screen rebuilds the main menu on top of a freshly
 * started intro level. The test waits for the scene stack to settle before inspecting it. It then
 * confirms that the intro level's sandbox items move under physics while the menu stays on top.
 */
using System.Linq;
using ChaoticWorkshop.BaseGame;
using VerticesEngine;
using Xunit;

namespace ChaoticWorkshop.Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly GameRunner runner;

        public StartTests(GameRunner runner) => this.runner = runner;

        [Fact]
        public void StartShowsMainMenuOverTheIntroLevel()
        {
            // Back through the title, as leaving a level does, so the intro level starts afresh.
            vxSceneManager.LoadScene(new VerticesEngine.UI.vxTitleScreen(2));
            // The wait also requires that no scene is exiting, so the stack read below holds only
            // the new menu and intro level, not the ones being torn down.
            Assert.True(runner.RunUntil(() => runner.Top<MainMenuBaseScreen>() is MainMenuBaseScreen m && m.IsActive
                && runner.Top<LevelStart>()?.SandboxItems.Count > 0 && !vxSceneManager.GetScenes().Any(s => s.IsExiting)));
            var scenes = vxSceneManager.GetScenes().ToList();
            var menu = runner.Top<MainMenuBaseScreen>();
            var intro = runner.Top<LevelStart>();
            Assert.NotNull(intro);
            // Top takes the last match in the stack, so a higher index for the menu places it
            // above the intro level.
            Assert.True(scenes.IndexOf(menu) > scenes.IndexOf(intro));
            Assert.Equal(new[] { "Challenges", "Sandbox", "Workshop", "Options", "Buy Game" }, menu.MenuEntries.Select(e => e.Text));

            // The intro level's items fall and settle in the physics behind the menu.
            Assert.NotEmpty(intro.SandboxItems);
            var before = intro.SandboxItems.Select(i => i.Position).ToArray();
            runner.Frames(30);
            // Positions are paired by list index, so this check relies on the item list keeping
            // its order and length over the 30 frames.
            Assert.Contains(intro.SandboxItems, i => i.Position != before[intro.SandboxItems.IndexOf(i)]);
        }
    }
}
