using System;
using System.IO;
using System.Linq;
using System.Threading;
using ChaoticWorkshop.BaseGame;
using VerticesEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChaoticWorkshop.Tests
{
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameRunner> { }

    /// <summary>
    /// Boots CartoonSandboxGame once through its real start, in a fresh data folder, and drives it
    /// frame by frame; the tests share it, as a player shares one running game.
    /// </summary>
    public sealed class GameRunner : IDisposable
    {
        public CartoonSandboxGame Game { get; }
        public string DataRoot { get; }

        public GameRunner()
        {
            DataRoot = Path.Combine(Path.GetTempPath(), "cw-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("VX_DATA_ROOT", DataRoot);
            Game = new CartoonSandboxGame();
            Assert.True(RunUntil(() => Top<MainMenuBaseScreen>() != null));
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

        public T Top<T>() where T : class => vxSceneManager.GetScenes().OfType<T>().LastOrDefault();

        public void Dispose()
        {
            Game.Dispose();
            try { Directory.Delete(DataRoot, true); } catch (IOException) { }
        }
    }
}
