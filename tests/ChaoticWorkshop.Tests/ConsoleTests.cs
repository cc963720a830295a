/*
 * Runs debug console commands through simulated keys and checks what they leave on disk: report
 * files from the level unit test and resaved sandbox files from the level update. Type opens the
 * console, submits one line and closes it. Each test then waits for the command's scene and for
 * Finished, which clears tutorials in the way and watches for the completion box.
 */
using System.IO;
using System.Linq;
using ChaoticWorkshop.BaseGame;
using ChaoticWorkshop.BaseGame.UnitTests;
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.UI.MessageBoxs;
using Xunit;

namespace ChaoticWorkshop.Tests
{
    /// <summary>The debug console's commands, typed as a player types them: tilde, the line, Enter.</summary>
    [Collection("game")]
    public class ConsoleTests
    {
        readonly GameRunner runner;

        public ConsoleTests(GameRunner runner)
        {
            this.runner = runner;
            runner.BackToMainMenu();
        }

        void Type(string line)
        {
            // The console must start closed, since the same key toggles it; the asserts check each
            // toggle took effect.
            runner.Press(Keys.OemTilde);
            Assert.True(vxDebug.Console.IsOpen);
            // The line is set as the console text instead of typed key by key; Enter runs it.
            vxDebug.Console.Text = line;
            runner.Press(Keys.Enter);
            runner.Press(Keys.OemTilde);
            Assert.False(vxDebug.Console.IsOpen);
        }

        /// <summary>Closes the sandbox's first-run tutorial, which the tool scenes bring as the editor does.</summary>
        bool Finished()
        {
            // Called by RunUntil each frame: the tool scenes open the sandbox tutorial, which
            // would otherwise stay on top above the completion box.
            runner.Top<SandboxTutorialScreen>()?.OnCancel(PlayerIndex.One);
            return runner.Top<vxMessageBox>()?.Title == "Complete";
        }

        [Fact]
        public void UnitTestPlaysTheChaosLevelsAndWritesItsReports()
        {
            Type("unittest -l 1 1");
            Assert.True(runner.RunUntil(() => runner.Top<LevelUnitTest>() != null));
            Assert.True(runner.RunUntil(Finished, 2500));
            runner.Top<vxMessageBox>().OKButton.Select();
            // The level's outcome is recorded once: the box does not come back.
            runner.Frames(30);
            Assert.Null(runner.Top<vxMessageBox>());
            string reports = Path.Combine(runner.DataRoot, "Logs", "unittests", "Chaos");
            // The HTML index lists level 1 in a table cell.
            Assert.Contains("<td>1</td>", File.ReadAllText(Path.Combine(reports, "index.html")));
            string csv = Directory.GetFiles(reports, "unittest_*.csv").Single();
            // The CSV holds a header and then exactly one row, starting with level 1.
            Assert.StartsWith("1,", File.ReadAllLines(csv).Skip(1).Single());
            runner.QuitToMainMenu();
        }

        [Fact]
        public void LevelUpdateResavesTheLevelFiles()
        {
            Type("lvl -update 2 3");
            Assert.True(runner.RunUntil(() => runner.Top<LevelContentGen>() != null));
            Assert.True(runner.RunUntil(Finished, 600));
            foreach (var level in new[] { "level02", "level03" })
                Assert.True(File.Exists(Path.Combine(runner.DataRoot, "Sandbox", level + ".sbx")), level);
            runner.Top<vxMessageBox>().OKButton.Select();
            runner.QuitToMainMenu();
        }
    }
}
