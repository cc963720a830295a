/*
 * Runs CartoonSandboxGame and disposes it on exit; any exception escaping Run goes to
 * vxEngine.OnCrash instead of ending the process unhandled.
 */
using System;
using VerticesEngine;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>The desktop start.</summary>
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            using (var game = new CartoonSandboxGame())
            {
                try
                {
                    game.Run();
                }
                catch (Exception ex)
                {
                    vxEngine.OnCrash(ex);
                    // A nonzero exit code lets whatever launched the game see that the run ended
                    // in a crash.
                    Environment.ExitCode = 1;
                }
            }
        }
    }
}
