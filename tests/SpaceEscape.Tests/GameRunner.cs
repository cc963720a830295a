using System;
using System.IO;
using System.Linq;
using VerticesEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpaceEscape.Tests
{
    /// <summary>Boots MainGame through its real start, in a fresh data folder, and drives it frame by frame.</summary>
    public sealed class GameRunner : IDisposable
    {
        public MainGame Game { get; }
        public string DataRoot { get; }

        public GameRunner()
        {
            DataRoot = Path.Combine(Path.GetTempPath(), "se-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("VX_DATA_ROOT", DataRoot);
            Game = new MainGame();
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        /// <summary>Runs frames until the condition holds (at most the limit), and returns whether it did.</summary>
        public bool RunUntil(Func<bool> condition, int limit = 600)
        {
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
