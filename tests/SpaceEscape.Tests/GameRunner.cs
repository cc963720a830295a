using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using VerticesEngine.Input;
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

        public void Frames(int count)
        {
            // The game's own loop has no synchronization context: what the game awaits resumes on the thread pool.
            SynchronizationContext.SetSynchronizationContext(null);
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        /// <summary>Runs frames until the condition holds (at most the limit), and returns whether it did.</summary>
        public bool RunUntil(Func<bool> condition, int limit = 600)
        {
            SynchronizationContext.SetSynchronizationContext(null);
            for (int i = 0; i < limit && !condition(); i++)
                Game.RunOneFrame();
            return condition();
        }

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

    /// <summary>Runs the game-server stand-in (stubs/GameServices) on a free loopback port.</summary>
    public sealed class GameServer : IDisposable
    {
        readonly Process process = new Process();
        readonly string dataFolder = Path.Combine(Path.GetTempPath(), "gs-tests-" + Guid.NewGuid().ToString("N"));
        readonly ConcurrentQueue<string> output = new ConcurrentQueue<string>();
        public string Url { get; }

        public GameServer()
        {
            Url = FreeLoopbackUrl();

            // The README's start, from tests/SpaceEscape.Tests/bin/<configuration>/net10.0 up to the root.
            string project = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/GameServices"));
            process.StartInfo = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            foreach (var arg in new[] { "run", "--project", project, "--", "--urls", Url, "--data", dataFolder })
                process.StartInfo.ArgumentList.Add(arg);
            process.OutputDataReceived += (sender, e) => { if (e.Data != null) output.Enqueue(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            for (int i = 0; i < 1200 && !Logged("listening on") && !process.HasExited; i++)
                Thread.Sleep(100);
            Assert.True(Logged("listening on"), "the stand-in did not start: " + project);
        }

        /// <summary>An address on this machine where nothing listens.</summary>
        public static string FreeLoopbackUrl()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            return url;
        }

        public bool Logged(string text) => output.Any(line => line.Contains(text));

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill(true);
                process.WaitForExit();
            }
            process.Dispose();
            try { Directory.Delete(dataFolder, true); } catch (IOException) { }
        }
    }

}
