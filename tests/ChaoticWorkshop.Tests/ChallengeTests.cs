/*
 * Drives the running game through its Challenges menus with simulated clicks, key presses and
 * frame steps, then checks screens, level state and the saved profile. Every test starts at the
 * main menu through the shared runner. It walks Challenges to a mode menu, a level select and a
 * level with the helpers below, and ends back at the main menu so the next test in the collection
 * finds the same start. Before playing, the tests set the profile's level scores and flags
 * directly, since bolts earned, locks and chapter access all follow from those stored scores.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using ChaoticWorkshop.BaseGame;
using ChaoticWorkshop.BaseGame.GameMode;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.UI.Controls;
using ChaoticWorkshop.SDK.UI.Dialogs;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using VerticesEngine.Monetization.Ads;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.MessageBoxs;
using Xunit;

namespace ChaoticWorkshop.Tests
{
    /// <summary>Main menu → Challenges: the mode menus, level select, puzzle and chaos levels, results and progress.</summary>
    [Collection("game")]
    public class ChallengeTests
    {
        /// <summary>
        /// Shared by every class in the "game" collection, so scenes and profile carry over between
        /// tests; xUnit runs that collection's tests one at a time.
        /// </summary>
        readonly GameRunner runner;

        public ChallengeTests(GameRunner runner)
        {
            this.runner = runner;
            // An earlier test may have stopped inside a level, so each test first returns to the
            // main menu.
            runner.BackToMainMenu();
        }

        /// <summary>The controls of a game screen that keeps them in its own GUI manager.</summary>
        static vxGUIManager Gui(vxBaseScene screen)
        {
            // Walks from the runtime type up through its base types, because GetField with
            // DeclaredOnly and NonPublic only sees a private field on the type that declares it;
            // the first declaring type found wins. The screen must declare UIManager somewhere in
            // its hierarchy, or the loop runs past object and throws.
            for (var type = screen.GetType(); ; type = type.BaseType)
                if (type.GetField("UIManager", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly) is FieldInfo field)
                    return (vxGUIManager)field.GetValue(screen);
        }

        /// <summary>The arrow on the right (next) or left (back) edge of a flip-book screen.</summary>
        static vxButtonImageControl Arrow(FlipBookBaseDialog screen, bool next) => Gui(screen).Items.OfType<vxButtonImageControl>()
            .Where(b => System.Math.Abs(b.Bounds.Center.Y - Viewport.Height / 2) < 60 && !(b is LevelSelectButton))
            .FirstOrDefault(b => next ? b.Bounds.X > Viewport.Width / 2 : b.Bounds.X < Viewport.Width / 2);

        /// <summary>
        /// Read from the graphics device on every use, so the arrow search and the off-screen label
        /// checks follow the current viewport size.
        /// </summary>
        static Microsoft.Xna.Framework.Graphics.Viewport Viewport => VerticesEngine.Graphics.vxGraphics.GraphicsDevice.Viewport;

        /// <summary>Challenges → the mode's menu (flipped with its arrows) → its level select.</summary>
        FlipBookBaseDialog OpenLevelSelect(bool chaos)
        {
            runner.Top<MainMenuBaseScreen>().MenuEntries.First(e => e.Text == "Challenges").Select();
            // Ten frames let the mode menu finish opening before Top reads it.
            runner.Frames(10);
            // The arrows flip to the wanted mode's page.
            var menu = runner.Top<ChaoticGameModeBaseMainMenu>();
            // The menu reopens on whichever mode was last shown, so it is flipped only when it is
            // on the other page: the next arrow leads from puzzle to chaos, the back arrow from
            // chaos to puzzle.
            if ((menu is BaseGameChaosModeMainMenu) != chaos)
            {
                Arrow(menu, chaos).Select();
                runner.Frames(5);
                // Flipping brings a different menu object to the top, so it is fetched again
                // before the type check.
                menu = runner.Top<ChaoticGameModeBaseMainMenu>();
            }
            Assert.IsType(chaos ? typeof(BaseGameChaosModeMainMenu) : typeof(BaseGamePuzzleModeMainMenu), menu);
            var launch = chaos ? BaseGameChaosModeMainMenu.LaunchButton : BaseGamePuzzleModeMainMenu.LaunchButton;
            // Each mode has its own launch image; of the controls showing it, the last in the list
            // is selected, which opens that mode's level select.
            Gui(menu).Items.OfType<vxButtonImageControl>().Last(b => b.ButtonImage == launch).Select();
            runner.Frames(10);
            return chaos ? runner.Top<BaseGameChaosModeLevelSelectScreen>() : runner.Top<BaseGamePuzzleModeLevelSelectScreen>();
        }

        /// <summary>Clicks the level's tile and waits for the level, closing its first-level tutorial.</summary>
        ChaoticBaseLevelScene OpenLevel(bool chaos, int number)
        {
            var select = OpenLevelSelect(chaos);
            // Single fails the test if the shown chapter lacks the level or lists it twice, so the
            // number must lie in the chapter the select opens on, levels 1 to 10.
            runner.Click(Gui(select).Items.OfType<LevelSelectButton>().Single(b => b.LevelNumber == number).Bounds.Center.ToVector2());
            // The level counts as ready only once its content is loaded and no scene is still
            // exiting, so the menus behind it have finished closing.
            Assert.True(runner.RunUntil(() => runner.Top<BaseGameLevel>() is BaseGameLevel l && l.IsContentLoaded && !vxSceneManager.GetScenes().Any(s => s.IsExiting)));
            runner.Frames(5);
            // The tutorial screen may not be open; ?. skips the cancel when Top finds none.
            runner.Top<LevelTutorialScreen>()?.OnCancel(PlayerIndex.One);
            runner.Frames(20);
            return runner.Top<BaseGameLevel>();
        }

        /// <summary>
        /// Finds a HUD button by the cell of its sprite-sheet image, since these buttons carry no
        /// text; First throws if no button uses that cell.
        /// </summary>
        static vxButtonImageControl Hud(ChaoticBaseLevelScene level, int x, int y) =>
            level.UIManager.Items.OfType<vxButtonImageControl>().First(b => b.MainSpriteSheetLocation.X == x && b.MainSpriteSheetLocation.Y == y);

        /// <summary>
        /// The world point is converted to the physics engine's simulation units, the form the
        /// camera's conversion takes, giving the screen point where something at that world
        /// position is drawn.
        /// </summary>
        static Vector2 Screen(ChaoticBaseLevelScene level, float x, float y) =>
            level.ActiveCamera.ConvertWorldToScreen(FarseerPhysics.ConvertUnits.ToSimUnits(new Vector2(x, y)));

        /// <summary>Opens the toolbox, picks the item and clicks it onto the level at the world point.</summary>
        void Place(ChaoticBaseLevelScene level, string key, float x, float y)
        {
            runner.Click(Hud(level, 576, 216).Bounds.Center.ToVector2());
            // Forty frames let the toolbox sheet finish opening before its item panel is read.
            runner.Frames(40);
            var panel = level.UIManager.Items.OfType<ItemSandboxSheet>().Single().ItemPanel;
            runner.Click(panel.Items.OfType<ItemSandboxButton>().Single(b => b.ItemType == key).Bounds.Center.ToVector2());
            // Picking the item arms it for placement; the next click on the level then drops it at
            // that point.
            runner.Frames(40);
            runner.Click(Screen(level, x, y));
        }

        /// <summary>
        /// Clicks the HUD cell that switches a level's simulation to Running.
        /// </summary>
        void Run(ChaoticBaseLevelScene level) => runner.Click(Hud(level, 144, 360).Bounds.Center.ToVector2());

        [Fact]
        public void AClickActsOnTheTopScreenOnly()
        {
            // The level select's next arrow lies over the mode menu's: only the chapter turns.
            var select = OpenLevelSelect(chaos: false);
            // The click goes through the runner, not Select, so it tests input routing: the mode
            // menu's arrow lying beneath must not react.
            runner.Click(Arrow(select, true).Bounds.Center.ToVector2());
            runner.Frames(20);
            // Single also shows no second mode menu was opened, and the type shows the puzzle page
            // was not flipped to chaos.
            Assert.IsType<BaseGamePuzzleModeMainMenu>(vxSceneManager.GetScenes().OfType<ChaoticGameModeBaseMainMenu>().Single());
            // Chapters hold ten levels, so the turned page starts at level 11.
            Assert.Equal(11, Gui(runner.Top<BaseGamePuzzleModeLevelSelectScreen>()).Items.OfType<LevelSelectButton>().First().LevelNumber);
            runner.Top<BaseGamePuzzleModeLevelSelectScreen>().OnCancel(PlayerIndex.One);
            runner.Frames(20);
            runner.Top<BaseGamePuzzleModeMainMenu>().OnCancel(PlayerIndex.One);
            // After backing out of the level select and the mode menu, waiting until no mode menu
            // is on top leaves the main menu for the next test.
            Assert.True(runner.RunUntil(() => runner.Top<ChaoticGameModeBaseMainMenu>() == null));
        }

        [Fact]
        public void ChallengesOpenTheModeMenusAndChaptersOfTenLevels()
        {
            var select = OpenLevelSelect(chaos: true);
            var tiles = Gui(select).Items.OfType<LevelSelectButton>().ToList();
            // Chapter 1 lists levels 1 to 10 in order, and all are open whatever the profile
            // holds.
            Assert.Equal(Enumerable.Range(1, 10), tiles.Select(t => t.LevelNumber));
            Assert.All(tiles, t => Assert.False(t.Locked));

            // Chapter 2 opens at 12 bolts.
            Arrow(select, true).Select();
            runner.Frames(5);
            var chapter2 = runner.Top<BaseGameChaosModeLevelSelectScreen>();
            var locked = Gui(chapter2).Items.OfType<LevelSelectButton>().ToList();
            Assert.Equal(11, locked[0].LevelNumber);
            // Every chapter 2 tile is locked exactly when the profile has fewer than 12 bolts:
            // with 11 all are locked, with 12 or more all are open.
            Assert.All(locked, t => Assert.Equal(ChaoticProfile.StarCount < 12, t.Locked));

            // Challenges opens again at the mode last flipped to; its back arrow flips to the puzzle menu.
            chapter2.OnCancel(PlayerIndex.One);
            runner.Frames(20);
            runner.Top<BaseGameChaosModeMainMenu>().OnCancel(PlayerIndex.One);
            Assert.True(runner.RunUntil(() => runner.Top<ChaoticGameModeBaseMainMenu>() == null));
            // Reopening Challenges lands on the chaos menu, the mode last shown, so its back arrow
            // is the one that reaches the puzzle menu.
            runner.Top<MainMenuBaseScreen>().MenuEntries.First(e => e.Text == "Challenges").Select();
            runner.Frames(10);
            Arrow(runner.Top<BaseGameChaosModeMainMenu>(), false).Select();
            runner.Frames(5);
            var puzzle = runner.Top<BaseGamePuzzleModeMainMenu>();
            Assert.NotNull(puzzle);
            puzzle.OnCancel(PlayerIndex.One);
            Assert.True(runner.RunUntil(() => runner.Top<ChaoticGameModeBaseMainMenu>() == null));
        }

        [Fact]
        public void PuzzleLevelIsWonForBoltsByItemsUsedLessHintsAndSaved()
        {
            // Zeroing the stored score makes the value asserted after the win come from this run
            // and not from an earlier best.
            ChaoticProfile.PlayerProfile.PuzzleLevelStats[1].LevelScore = 0;
            // The review prompt (at the 5th, 12th and 24th level loaded) stays out of this test.
            VerticesEngine.vxSettings.ReviewCounter = 0;
            var level = OpenLevel(chaos: false, 1);
            // A challenge level loads from its file, all preset items are locked, and exactly one
            // baseball may be placed.
            Assert.Equal(vxStartGameMode.File, level.GamePlayType);
            Assert.All(level.SandboxItems, i => Assert.True(i.IsLocked));
            Assert.Equal(1, level.ItemRegister["Ball_Baseball"].TotalAllowed);

            // A hint shows one solution item and costs a bolt.
            runner.Click(Hud(level, 432, 360).Bounds.Center.ToVector2());
            // The hint asks for confirmation first; OK spends the bolt.
            runner.Top<vxMessageBox>().OKButton.Select();
            Assert.Equal(1, level.MaxHintLevelReached);
            // Distinct keeps the same shadow entity from counting twice: one hint level shows
            // exactly one entity.
            Assert.Single(level.Entities.Where(e => e.GetType().Name == "HintItemShadow").Distinct());

            // The ball dropped into the goal wins with the fewest items: 3 bolts, less the hint.
            Place(level, "Ball_Baseball", 250, -100);
            Run(level);
            // The results dialog appears only on a win; the second argument bounds the wait, and
            // the assert fails if the bound passes without results.
            Assert.True(runner.RunUntil(() => runner.Top<ResultsDialog>() != null, 300));
            // Worked: a win with the fewest items earns 3 bolts, the one hint takes 1, so 2 are
            // stored.
            Assert.Equal(2, ChaoticProfile.PlayerProfile.PuzzleLevelStats[1].LevelScore);
            Assert.False(ChaoticProfile.PlayerProfile.PuzzleLevelStats[2].Locked);

            // The progress is in the profile file, and the next start reads it back.
            new ChaoticProfile();
            ChaoticProfile.Load();
            Assert.Equal(2, ChaoticProfile.PlayerProfile.PuzzleLevelStats[1].LevelScore);

            // Next loads level 2.
            Gui(runner.Top<ResultsDialog>()).Items.OfType<vxButtonImageControl>().First(b => b.MainSpriteSheetLocation.X == 576).Select();
            // The old level stays on top until it exits, so the wait needs a different instance
            // that is also active.
            Assert.True(runner.RunUntil(() => runner.Top<BaseGamePuzzleLevel>() is BaseGamePuzzleLevel l && l != level && l.IsActive));
            Assert.Equal(2, runner.Top<BaseGamePuzzleLevel>().LevelNumber);
            runner.QuitToMainMenu();
        }

        [Fact]
        public void FailureCriterionBringsTheFailureDialogAndResetReloads()
        {
            // Level 2 has its goal on the left and the red failure box on the right.
            var level = OpenLevel(chaos: false, 2);
            // The drop that wins level 1 lands in level 2's failure box instead.
            Place(level, "Ball_Baseball", 250, -100);
            Run(level);
            Assert.True(runner.RunUntil(() => runner.Top<FailureDialog>() != null, 300));
            // Meeting the failure criterion stops the simulation rather than leaving it running.
            Assert.Equal(SimulationStatus.Stopped, level.SimulationStatus);
            runner.Top<FailureDialog>().OnCancel(PlayerIndex.One);
            runner.Frames(20);

            // This HUD cell reloads the level after its confirmation box; the reload yields a new
            // level 2 instance, not the old scene restarted.
            runner.Click(Hud(level, 504, 360).Bounds.Center.ToVector2());
            runner.Top<vxMessageBox>().OKButton.Select();
            Assert.True(runner.RunUntil(() => runner.Top<BaseGamePuzzleLevel>() is BaseGamePuzzleLevel l && l != level && l.IsActive));
            Assert.Equal(2, runner.Top<BaseGamePuzzleLevel>().LevelNumber);
            runner.QuitToMainMenu();
        }

        [Fact]
        public void ChaosLevelCountsTheDestructionScoreWithinTheTime()
        {
            // Zeroed so the 3 asserted later comes from this run.
            ChaoticProfile.PlayerProfile.ChaoticStats[1].LevelScore = 0;
            var level = OpenLevel(chaos: true, 1);
            Assert.Equal("Chaos", level.ChaoticGameModeType);
            var score = level.UIManager.Items.OfType<CriteriaChaosScoreLabel>().Single();
            var countdown = level.UIManager.Items.OfType<CriteriaChaosCountdownLabel>().Single();
            // Before the run the score label sits below the bottom edge, out of view.
            Assert.True(score.Position.Y > Viewport.Height);

            // The nitro crate dropped on the wooden crates blows them all: 250 + 3 x 50, gold.
            Place(level, "Crate_Nitro", 150, -100);
            Run(level);
            runner.Frames(20);
            // After twenty frames of running, both the score and the countdown have moved into
            // view.
            Assert.True(score.Position.Y < Viewport.Height && countdown.Position.Y < Viewport.Height);
            Assert.True(runner.RunUntil(() => runner.Top<ResultsDialog>() != null, 300));
            // Worked: 250 for the nitro crate plus 50 for each of the three wooden crates gives
            // 400, which earns the full 3 bolts.
            Assert.Equal(400, level.DestructionCriteria.CurrentScore);
            Assert.Equal(3, ChaoticProfile.PlayerProfile.ChaoticStats[1].LevelScore);
            Assert.False(ChaoticProfile.PlayerProfile.ChaoticStats[2].Locked);

            // Reload and let the time run out with nothing destroyed: results with no bolts.
            Gui(runner.Top<ResultsDialog>()).Items.OfType<vxButtonImageControl>().First(b => b.MainSpriteSheetLocation.X == 504).Select();
            Assert.True(runner.RunUntil(() => runner.Top<BaseGameChaosModeLevel>() is BaseGameChaosModeLevel l && l != level && l.IsActive));
            level = runner.Top<BaseGameChaosModeLevel>();
            runner.Frames(20);
            Run(level);
            // Sixty frames fall short of the level's time, so no results may show yet; the
            // 900-frame wait then covers the countdown.
            runner.Frames(60);
            Assert.Null(runner.Top<ResultsDialog>());
            Assert.True(runner.RunUntil(() => runner.Top<ResultsDialog>() != null, 900));
            Assert.Equal(0, level.DestructionCriteria.CurrentScore);
            // The zero-score run leaves the stored best of 3 in place.
            Assert.Equal(3, ChaoticProfile.PlayerProfile.ChaoticStats[1].LevelScore);
            runner.QuitToMainMenu();
        }

        [Fact]
        public void ReachingANewRankShowsChapterUnlocked()
        {
            // Starts from no bolts at all, so the total is known exactly.
            foreach (var stats in ChaoticProfile.PlayerProfile.PuzzleLevelStats.Concat(ChaoticProfile.PlayerProfile.ChaoticStats))
                stats.LevelScore = 0;
            // Worked: level 7 at 2 plus levels 8 to 10 at 3 each gives 2 + 9 = 11, one short of
            // the 12 that open chapter 2.
            for (int i = 7; i <= 10; i++)
                ChaoticProfile.PlayerProfile.ChaoticStats[i].LevelScore = i == 7 ? 2 : 3;
            Assert.Equal(11, ChaoticProfile.StarCount);

            var level = OpenLevel(chaos: false, 1);
            Place(level, "Ball_Baseball", 250, -100);
            Run(level);
            Assert.True(runner.RunUntil(() => runner.Top<ResultsDialog>() != null, 300));
            // Winning puzzle level 1 without a hint adds 3: 11 + 3 = 14, which crosses 12.
            Assert.Equal(14, ChaoticProfile.StarCount);
            // Next, after a win that crossed a rank, brings up the chapter-unlocked dialog.
            Gui(runner.Top<ResultsDialog>()).Items.OfType<vxButtonImageControl>().First(b => b.MainSpriteSheetLocation.X == 576).Select();
            runner.Frames(5);
            Assert.NotNull(runner.Top<ChapterUnlockedDialog>());
            runner.QuitToMainMenu();

            // Chapter 2 is open now.
            var chapter2 = OpenLevelSelect(chaos: false);
            Arrow(chapter2, true).Select();
            runner.Frames(5);
            Assert.All(Gui(runner.Top<BaseGamePuzzleModeLevelSelectScreen>()).Items.OfType<LevelSelectButton>(), t => Assert.False(t.Locked));
            // Scores are zeroed and saved, so tests later in the collection, and the next start,
            // find no progress.
            foreach (var stats in ChaoticProfile.PlayerProfile.PuzzleLevelStats.Concat(ChaoticProfile.PlayerProfile.ChaoticStats))
                stats.LevelScore = 0;
            ChaoticProfile.Save();
            runner.Top<BaseGamePuzzleModeLevelSelectScreen>().OnCancel(PlayerIndex.One);
            runner.Frames(20);
            runner.Top<BaseGamePuzzleModeMainMenu>().OnCancel(PlayerIndex.One);
            Assert.True(runner.RunUntil(() => runner.Top<ChaoticGameModeBaseMainMenu>() == null));
        }

        [Fact]
        public void FirstLevelShowsItsTutorialAndPauseListsTheTutorials()
        {
            // Forcing the flag on makes the first chaos level show its tutorial; opening the level
            // clears the flag, so the tutorial shows once.
            ChaoticProfile.PlayerProfile.ShowChaoticModeTutorial = true;
            var select = OpenLevelSelect(chaos: true);
            runner.Click(Gui(select).Items.OfType<LevelSelectButton>().First().Bounds.Center.ToVector2());
            Assert.True(runner.RunUntil(() => runner.Top<LevelTutorialScreen>() != null));
            Assert.False(ChaoticProfile.PlayerProfile.ShowChaoticModeTutorial);
            var tutorial = runner.Top<LevelTutorialScreen>();
            Assert.Equal(16, tutorial.Slides.Count);
            // The click handler is called directly and moves from slide 0 to slide 1.
            tutorial.NextSlide_Clicked(null, null);
            runner.Frames(5);
            Assert.Equal(1, runner.Top<LevelTutorialScreen>().SlideIndex);
            runner.Top<LevelTutorialScreen>().OnCancel(PlayerIndex.One);
            runner.Frames(20);

            runner.Press(Keys.Escape);
            // Entry 2 of the pause menu is Tutorials.
            runner.Top<PauseScreen>().MenuEntries[2].Select();
            var tutorials = runner.Top<TutorialSelectScreen>();
            Assert.Equal(new[] { "Basic Puzzle Tutorial", "Sandbox Tutorial", "Back" }, tutorials.MenuEntries.Select(e => e.Text));
            tutorials.MenuEntries[0].Select();
            // A tutorial picked from the list opens at its first slide.
            Assert.Equal(0, runner.Top<LevelTutorialScreen>().SlideIndex);
            runner.QuitToMainMenu();
        }

        [Fact]
        public void BuyingEndsInThePurchaseErrorAndLevelsShowInterstitials()
        {
            // The main menu offers Buy Game, so the game is unbought when the level loads.
            Assert.Contains(runner.Top<MainMenuBaseScreen>().MenuEntries, e => e.Text == "Buy Game");
            var level = OpenLevel(chaos: false, 3);
            Assert.True(vxAdManager.IsInterstitialLoaded);
            // Taken as a baseline, so the test needs only the count to grow.
            int shown = vxAdManager.InterstitialsShown;

            // Two reloads in a row: every other level load shows the interstitial.
            for (int i = 0; i < 2; i++)
            {
                runner.Click(Hud(level, 504, 360).Bounds.Center.ToVector2());
                runner.Top<vxMessageBox>().OKButton.Select();
                Assert.True(runner.RunUntil(() => runner.Top<BaseGamePuzzleLevel>() is BaseGamePuzzleLevel l && l != level && l.IsActive));
                level = runner.Top<BaseGamePuzzleLevel>();
                runner.Frames(20);
            }
            Assert.True(vxAdManager.InterstitialsShown > shown);

            // Pause → Remove Ads: the store answers unpaid, the player sees the error.
            runner.Press(Keys.Escape);
            var pause = runner.Top<PauseScreen>();
            // The Remove Ads button is a private field of the pause screen, read by reflection to
            // find where to click.
            var removeAds = (vxButtonControl)typeof(PauseScreen).GetField("removeAdsBtn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pause);
            runner.Click(removeAds.Bounds.Center.ToVector2());
            // The purchase fails with this notification, and the ad-free product stays unbought.
            Assert.Contains(vxNotificationManager.Notifications, n => n.Text == "Purchasing is not available");
            Assert.False(VerticesEngine.Monetization.Purchases.vxInAppProductManager.Instance.GetProduct(InAppProductTypes.GoAddFree).IsPurchased);
            runner.QuitToMainMenu();
        }
    }
}
