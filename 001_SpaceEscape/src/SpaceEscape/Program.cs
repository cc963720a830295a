/*
 * Runs MainGame, and if Run throws, passes the exception to vxEngine.OnCrash and sets exit code 1;
 * the using block disposes the game either way.
 */
using System;
using VerticesEngine;

namespace SpaceEscape
{
    /// <summary>The desktop start.</summary>
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            using (var game = new MainGame())
            {
                try
                {
                    game.Run();
                }
                catch (Exception ex)
                {
                    vxEngine.OnCrash(ex);
                    Environment.ExitCode = 1;
                }
            }
        }
    }
}
