using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using VerticesEngine.Input;
using Games.Tests;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpaceEscape.Tests
{
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameRunner> { }

    /// <summary>
    /// Boots MainGame once through its real start, in a fresh data folder and against the game-server
    /// stand-in, and drives it frame by frame; the tests share it, as a player shares one running game.
    /// </summary>
    public sealed class GameRunner : IDisposable
    {
        public GameServer Server { get; } = new GameServer();
        public MainGame Game { get; }
        public string DataRoot { get; }

        public GameRunner()
        {
            DataRoot = Path.Combine(Path.GetTempPath(), "se-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("VX_DATA_ROOT", DataRoot);
            // AppDashManager.InitClient reads it at the start of the game.
            Environment.SetEnvironmentVariable("APPDASH_URL", Server.Url);
            // The player's keys and mouse come from the tests, not from the window.
            vxInput.IsHeadless = true;
            Game = new MainGame();
            Assert.True(RunUntil(() => Top<MainMenuScreen>() != null));
        }

        public void Frames(int count) => OneStep.Frames(Game, count);

        /// <summary>Runs frames until the condition holds (at most the limit), and returns whether it did.</summary>
        public bool RunUntil(Func<bool> condition, int limit = 600) => OneStep.RunUntil(Game, condition, limit);

        /// <summary>Presses and releases a key, a frame each.</summary>
        public void Press(Keys key)
        {
            vxInput.KeyboardInput = new KeyboardState(key);
            Frames(1);
            vxInput.KeyboardInput = new KeyboardState();
            Frames(1);
        }

        /// <summary>Holds the left mouse button (or lets it go) at a point of the screen, for the next frames.</summary>
        public void Mouse(Vector2 at, bool down) =>
            vxInput.MouseInput = new MouseState((int)at.X, (int)at.Y, 0, down ? ButtonState.Pressed : ButtonState.Released,
                ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);

        /// <summary>The player's run: the level on the stack that is not the menu backdrop.</summary>
        public LevelScreenBaseClass Run => vxSceneManager.GetScenes().OfType<LevelScreenBaseClass>().LastOrDefault(l => !l.IsStartBackground && !l.IsExiting);

        /// <summary>Main menu → Play → the mode's entry → ship select, slid right to the ship → Enter; returns the run.</summary>
        public LevelScreenBaseClass StartRun(int mode, int ship = 0)
        {
            Top<MainMenuScreen>().MenuEntries[0].Select();
            Assert.True(RunUntil(() => Top<GamePlayChoiceScreen>()?.IsActive == true));
            Top<GamePlayChoiceScreen>().MenuEntries[mode].Select();
            Assert.True(RunUntil(() => Top<UI.ShipSelectSliderUIScreen>()?.IsActive == true));
            for (int i = 0; i < ship; i++)
                Press(Keys.Right);
            Press(Keys.Enter);
            Assert.True(RunUntil(() => Run?.IsActive == true));
            // The level draws what it sends and hands out from its own random: seeded, each run is the same.
            Run.random = new Random(1);
            return Run;
        }

        /// <summary>Pause → Exit → confirm, back to the main menu.</summary>
        public void LeaveRun()
        {
            Run.PauseBtn.Select();
            Assert.True(RunUntil(() => Top<PauseScreen>()?.IsActive == true));
            Top<PauseScreen>().MenuEntries.Last().Select();
            Assert.True(RunUntil(() => Top<VerticesEngine.UI.MessageBoxs.vxMessageBox>()?.IsActive == true));
            Top<VerticesEngine.UI.MessageBoxs.vxMessageBox>().OKButton.Select();
            Assert.True(RunUntil(() => Top<MainMenuScreen>()?.IsActive == true && Run == null));
        }

        /// <summary>A run that beat the player's best on the server brings the new high score screen over the game over: close it.</summary>
        public void DismissNewBest()
        {
            if (RunUntil(() => Top<UI.NewHighScoreLeaderboardScreen>() != null, 60))
                Top<UI.NewHighScoreLeaderboardScreen>().OnCancel(PlayerIndex.One);
            Assert.True(RunUntil(() => Top<UI.NewHighScoreLeaderboardScreen>() == null));
        }

        /// <summary>Whatever a failed test left open, the next one starts at the main menu.</summary>
        public void BackToMainMenu()
        {
            if (Top<MainMenuScreen>()?.IsActive == true && Run == null)
                return;
            vxSceneManager.GoToMainMenu();
            Assert.True(RunUntil(() => Top<MainMenuScreen>()?.IsActive == true && Run == null));
        }

        public T Top<T>() where T : class => vxSceneManager.GetScenes().OfType<T>().LastOrDefault();

        public void Dispose()
        {
            Game.Dispose();
            Server.Dispose();
            try { Directory.Delete(DataRoot, true); } catch (IOException) { }
        }
    }
}
