using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;

namespace Games.Tests
{
    /// <summary>
    /// Runs one frame of a game as exactly one update of one fixed step and one draw. MonoGame's
    /// frame runs as many steps as the clock says have passed, so a busy machine would simulate
    /// more per frame than an idle one; here the clock always says one step.
    /// </summary>
    public static class OneStep
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        static readonly FieldInfo timer = typeof(Game).GetField("_gameTimer", Private);
        static readonly FieldInfo previousTicks = typeof(Game).GetField("_previousTicks", Private);
        static readonly FieldInfo accumulated = typeof(Game).GetField("_accumulatedElapsedTime", Private);

        public static void Frames(Game game, int count)
        {
            // The game's own loop has no synchronization context: what the game awaits resumes on the thread pool.
            SynchronizationContext.SetSynchronizationContext(null);
            for (int i = 0; i < count; i++)
                RunOneFrame(game);
        }

        /// <summary>Runs frames until the condition holds (at most the limit), and returns whether it did.</summary>
        public static bool RunUntil(Game game, Func<bool> condition, int limit)
        {
            SynchronizationContext.SetSynchronizationContext(null);
            for (int i = 0; i < limit && !condition(); i++)
                RunOneFrame(game);
            return condition();
        }

        static void RunOneFrame(Game game)
        {
            game.InactiveSleepTime = TimeSpan.Zero;
            if (timer.GetValue(game) is Stopwatch clock)
            {
                previousTicks.SetValue(game, clock.Elapsed.Ticks);
                accumulated.SetValue(game, game.TargetElapsedTime);
            }
            game.RunOneFrame();
        }
    }
}
