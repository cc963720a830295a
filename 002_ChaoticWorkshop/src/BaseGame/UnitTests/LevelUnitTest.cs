/*
 * Runs each level in a range as an automated solvability check. A debug console command loads the
 * first LevelUnitTest scene. Each scene loads its level file, starts the simulation after a fixed
 * number of frames, takes a screenshot, and records success, a failure reason or a timeout in a
 * shared static UnitTestResults. Recording also loads the scene for the next level, so the scenes
 * chain until the last level. After that, a CSV and an HTML report are written under the log
 * directory and opened.
 */
using ChaoticWorkshop.BaseGame.GameMode;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.UI;
using System;
using System.Collections.Generic;
using System.Globalization;
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Input;
using VerticesEngine.Screens.Async;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.BaseGame.UnitTests
{
    public class LevelUnitTest : ChaoticBaseLevelScene
    {
        /// <summary>
        /// These are frame counts, not seconds: UpdateScene counts one per call, starts the
        /// simulation at frame 75 and gives up at frame 1500.
        /// </summary>
        const int StartWaitTime = 75;
        const int TimeOutTime = 1500;

        /// <summary>
        /// Set by the constructor; OnSetTheme uses it to pick the chapter's theme.
        /// </summary>
        int Chapter = 0;

        /// <summary>
        /// Initialised before the constructor body runs, so it is already set when the file path is
        /// built. It also names the report folder.
        /// </summary>
        public String gameMode = "Chaos";

        UnitTestLevelResult unitTestLevelResult = null;

        /// <summary>
        /// Last level to test, inclusive; LoadNextLevel stops chaining once LevelNumber passes it.
        /// </summary>
        int MAX_LVL = 50;

        public LevelUnitTest(int levelNumber, int maxLevel) : base(vxStartGameMode.File, "")
        {
            LevelNumber = levelNumber;
            MAX_LVL = maxLevel;

            // Starts as a failure with a placeholder name; LoadContent and the criteria callbacks
            // fill in the rest.
            unitTestLevelResult = new UnitTestLevelResult(levelNumber, "level" + levelNumber, "", Microsoft.Xna.Framework.Color.Magenta, false);

            // Ten levels per chapter: level 10 gives ceil(1.0) = 1, and level 15 gives ceil(1.5) =
            // 2.
            int chapter = (int)Math.Ceiling(levelNumber / 10f);
            Chapter = chapter;
            // Pads single-digit levels, so level 7 becomes level07 and level 15 stays level15. The
            // path for level 15 is Content/Levels/Chaos/2/level15.sbx.
            String levelName = levelNumber < 10 ? "level0" + levelNumber : "level" + levelNumber;
            FilePath = @"Content/Levels/" + gameMode + "/" + chapter + "/" + levelName + ".sbx";
            TransitionOnTime = TimeSpan.FromSeconds(0);
            TransitionOffTime = TimeSpan.FromSeconds(0);
            GamePlayType = vxStartGameMode.Blank;

            IsSolutionTestMode = true;
        }

        public override void LoadContent()
        {
            vxDebug.CommandUI.Echo("");
            vxDebug.CommandUI.Echo("");
            vxDebug.CommandUI.Echo(String.Format("Unit Test on: '{0}'", LevelNumber));
            vxDebug.CommandUI.Echo(new string('-', 125));
            base.LoadContent();
            vxInput.IsCursorVisible = false;
            // Set again after base.LoadContent, so the flag is true whatever the base load left it
            // at.
            IsSolutionTestMode = true;

            unitTestLevelResult.LevelName = SandBoxFile.LevelTitle;
            unitTestLevelResult.LevelDescription = SandBoxFile.LevelDescription;
            unitTestLevelResult.ThemeColour = LevelTheme.BackgroundColor;

            // The sandbox size is the sum of TotalAllowed over all registered item types.
            foreach (var itemRegister in ItemRegister)
            {
                unitTestLevelResult.NumberOfItemsAvailbleInSandbox += itemRegister.Value.TotalAllowed;
            }

            var nSolnItems = 0;
            foreach (var item in SandboxItems)
            {
                if(item.IsSolutionItem)
                {
                    nSolnItems++;
                }
            }
            unitTestLevelResult.NumberOfSolnItems = nSolnItems;
        }

        protected override void OnSetTheme()
        {            
            // Chapter 1 maps to the theme enum's first member and chapter 2 to the second; the
            // member's name is the key into the theme table.
            LevelTheme = ChaoticUI.LevelThemes[((BaseGameThemes)(Chapter - 1)).ToString()];

            DiagramPostProcess.Hue = LevelTheme.DiagramHue;


            // Stored so the report row can fall back to the level's theme colour.
            unitTestLevelResult.ThemeColour = LevelTheme.BackgroundColor;
        }

        /// <summary>
        /// Overridden so that a solved level records success and moves on instead of showing a
        /// screen.
        /// </summary>
        public override void AddSuccessScreen()
        {
            vxConsole.WriteLine("WINNER WINNER CHICKEN DINNER");
            unitTestLevelResult.Success = true;

            LoadNextLevel();
        }

        /// <summary>
        /// Records the item type that touched the failure criteria, then moves on.
        /// </summary>
        public override void AddFailureScreen(string ItemType)
        {
            unitTestLevelResult.Success = false;
            unitTestLevelResult.ResultDescription = String.Format("Failure Criteria Sqaure contact with '{0}'", ItemType);
            LoadNextLevel();
        }

        /// <summary>
        /// Static so every chained scene adds to the same results; each run of the debug command
        /// replaces it.
        /// </summary>
        private static UnitTestResults unitTestResults = null;

        /// <summary>
        /// With no arguments the command tests levels 1 to 10, and "-l start end" tests that range.
        /// "-l" with fewer than two numbers falls back to 1 to 10. "-help" prints usage, and any
        /// other first argument does nothing.
        /// </summary>
        [vxDebugMethod("unittest", "Performs Unit Test to ensure every level is solvable")]
        static void DebugCurrentLevel(vxEngine Engine, string[] args)
        {
            unitTestResults = new UnitTestResults("unittest");

            int testStart = 1;
            int testEnd = 10;

            void help()
            {
                vxConsole.Echo("");
                vxConsole.Echo("Level Puzzle Generator");
                vxConsole.Echo("======================================");
                vxConsole.Echo("-unittest                    Performs Unit Test on all files.");
                vxConsole.Echo("-unittest -l [start] [end]   Performs Unit Test on set of files.");
                vxConsole.Echo("");
            }

            if (args.Length == 0)
            {
                vxConsole.Echo(String.Format("Unit Test on Levels '{0}' to '{1}'", testStart, testEnd));
                vxLoadingScreen.Load(Engine, true, Microsoft.Xna.Framework.PlayerIndex.One, new LevelUnitTest(testStart, testEnd));
                return;
            }

            switch (args[0])
            {
                case "-help":
                    help();
                    break;
                case "-l":
                    if (args.Length >= 3)
                    {
                        // int.Parse throws on non-numeric input, which ends the command before any
                        // scene loads.
                        testStart = int.Parse(args[1]);
                        testEnd = int.Parse(args[2]);
                    }

                    vxConsole.Echo(String.Format("Unit Test on Levels '{0}' to '{1}'", testStart, testEnd));
                    vxLoadingScreen.Load(Engine, true, Microsoft.Xna.Framework.PlayerIndex.One, new LevelUnitTest(testStart, testEnd));
                    break;
            }
        }
        /// <summary>
        /// Counts UpdateScene calls since this scene was created; each level's scene starts at
        /// zero.
        /// </summary>
        int UpdateCount = 0;
        public override void UpdateScene()
        {
            UpdateCount++;

            // At frame 37 this calls the test-level button's handler with null arguments, 38
            // frames before the simulation is started.
            if (LevelNumber <= MAX_LVL && UpdateCount == 37)
            {
                TestLevelEditorButton_Clicked(null, null);
            }

            // The frame-150 screenshot is taken even past MAX_LVL. Its file name, levelN.png,
            // matches the image path used in the HTML report.
            if (UpdateCount == 150)
            {
                var screenshotFullDir = System.IO.Path.Combine(vxIO.LogDirectory, "unittests", gameMode, "img");

                if (!System.IO.Directory.Exists(screenshotFullDir))
                {
                    System.IO.Directory.CreateDirectory(screenshotFullDir);
                }

                vxScreen.TakeScreenshot().SaveToDisk(System.IO.Path.Combine(screenshotFullDir, "level" + LevelNumber + ".png"), vxExtensions.ImageType.PNG);
            }

            if (LevelNumber <= MAX_LVL && UpdateCount == StartWaitTime)
            {
                SimulationStatus = SimulationStatus.Running;
            }

            // At frame 1500 the result is overwritten as a timeout and the chain advances.
            if (LevelNumber <= MAX_LVL && UpdateCount == TimeOutTime)
            {
                unitTestLevelResult.Success = false;
                unitTestLevelResult.ResultDescription = "Level Timeout";
                LoadNextLevel();
            }

            base.UpdateScene();
        }

        public override void LoadNextLevel()
        {
            // The criteria keep reporting the last level's outcome each frame; it is recorded once.
            if (LevelNumber > MAX_LVL)
                return;
            base.LoadNextLevel();
            unitTestResults.AddLevel(unitTestLevelResult);

            // Once this passes MAX_LVL, the guard above and the frame checks in UpdateScene stop
            // acting for this scene.
            LevelNumber++;

            if (LevelNumber <= MAX_LVL)
            {
                // Each level gets a fresh scene, so the frame counter and the result object start
                // over.
                vxLoadingScreen.Load(Engine, true, Microsoft.Xna.Framework.PlayerIndex.One, new LevelUnitTest(LevelNumber, MAX_LVL));
            }
            else
            {
                unitTestResults.SaveCSV(gameMode);
                unitTestResults.Save(gameMode);
                vxSceneManager.AddScene(new vxMessageBox("Level Generation Completed Successfully.", "Complete"));
                vxInput.IsCursorVisible = true;
            }
        }

        /// <summary>
        /// Left empty, so nothing reloads the level during a test run.
        /// </summary>
        public override void ReloadCurrentLevel()
        {
        }
    }

    internal class UnitTestLevelResult
    {
        public int LevelIndex = -1;
        public String LevelName = "level-name";
        public String LevelDescription = "";
        public String ResultDescription = "result-description";
        public Boolean Success = false;
        public Int32 NumberOfItemsAvailbleInSandbox = 0;
        public Int32 NumberOfSolnItems = 0;
        public Microsoft.Xna.Framework.Color _themeColour = Microsoft.Xna.Framework.Color.Magenta;

        /// <summary>
        /// Picks the row colour in priority order: red for a failure, then yellow when more than 25
        /// items are available, then magenta when the level has no solution items. Otherwise it
        /// uses the theme colour, dimmed to 75% on odd indices. For example, a passing level 3 with
        /// 10 items and 2 solution items gets its theme colour times 0.75.
        /// </summary>
        public Microsoft.Xna.Framework.Color ThemeColour
        {
            get
            {
                if(!Success)
                {
                    return Microsoft.Xna.Framework.Color.Red * 0.75f;
                }
                else if(NumberOfItemsAvailbleInSandbox > 25)
                {
                    return Microsoft.Xna.Framework.Color.Yellow * 0.75f;
                }
                else if(NumberOfSolnItems == 0)
                {
                    return Microsoft.Xna.Framework.Color.Magenta;
                }
                else
                {
                    return _themeColour * (vxExtensions.IsEven(LevelIndex) ? 1f : 0.75f);
                }
            }
            set
            {
                // Only the fallback colour is stored; reading the property may still return
                // another colour.
                _themeColour = value;
            }
        }

        /// <summary>
        /// themeColor is not stored here; _themeColour keeps Magenta until the ThemeColour setter
        /// runs.
        /// </summary>
        public UnitTestLevelResult(int levelIndex, string levelName, string levelDescription, Microsoft.Xna.Framework.Color themeColor, bool sucess = false, string description = "")
        {
            this.LevelIndex = levelIndex;
            // Sentence-cased here on the way in; LoadContent later assigns the fields directly,
            // without this step.
            this.LevelName = levelName.ToSentanceCase();
            this.LevelDescription = levelDescription.ToSentanceCase();
            this.Success = sucess;
            this.ResultDescription = description;
        }
    }

    internal class UnitTestResults
    {
        public String RunName = "run-name";
        List<UnitTestLevelResult> levelResults = new List<UnitTestLevelResult>();

        public UnitTestResults(String runName)
        {
            // Appends the local time to the minute, in invariant-culture form, so runs started in
            // different minutes get different CSV names.
            RunName = runName + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm", CultureInfo.InvariantCulture);
        }

        public void AddLevel(UnitTestLevelResult unitTestLevelResults)
        {
            levelResults.Add(unitTestLevelResults);
        }

        public void Clear()
        {
            levelResults.Clear();
        }

        /// <summary>
        /// Writes index.html into the game mode folder and opens it; the folder is made by the
        /// screenshot step or by SaveCSV, which runs first.
        /// </summary>
        public void Save(string gameMode)
        {
            var path = System.IO.Path.Combine(vxIO.LogDirectory, "unittests", gameMode);
            System.IO.StreamWriter report = new System.IO.StreamWriter(System.IO.Path.Combine(path, "index.html"));
            string html = "<!DOCTYPE html><html>  <style> body { font-family: Arial, Helvetica, sans-serif;} img{ width: 256px; }" +
                            "table { border-collapse: collapse;} th, td { text-align: left; padding: 8px; min-width:64px;}tr:nth-child(even) {background-color: #f2f2f2;} </style><body><h2>Chaotic Workshop Unit Test</h2><h3>success_perc Percent Successful</h3><table>" +
                                  " <tr>" +
                                    " <th>Thumbnail</th>" +
                                    " <th>Index</th>" +
                                    " <th width='128px;'>Title</th>" +
                                    " <th width='400px;'>Description</th>" +
                                    " <th width='128px;'>Num. of Soln Items</th>" +
                                    " <th width='128px;'>Sandbox Size</th>" +
                                    " <th>Status</th>" +
                                    " <th width='400px;'>Status Info</th>" +
                                  " </tr>";

            // A float, so the percentage below is not truncated by integer division.
            float levelSuccessCount = 0;
            string strResults = "";
            foreach (var levelResult in levelResults)
            {
                if (levelResult.Success == true)
                {
                    levelSuccessCount++;
                }


                // Argument 0 is used twice, as the screenshot name and as the index cell; argument
                // 7 is the row colour as hex.
                strResults += string.Format(" <tr style='background-color: #{7};'>" +
                                    " <td><img src='img/level{0}.png'></td>" +
                                    " <td>{0}</td>" +
                                    " <td>{1}</td>" +
                                    " <td>{2}</td>" +
                                    " <td><b>{3}</b></td>" +
                                    " <td>{4}</td><td>{5}</td>" +
                                    " <td>{6}</td>" +
                                    " </tr>",
                levelResult.LevelIndex,
                levelResult.LevelName,
                levelResult.LevelDescription,
                levelResult.NumberOfSolnItems,
                levelResult.NumberOfItemsAvailbleInSandbox,
                levelResult.Success,
                levelResult.ResultDescription,
                vxColourUtil.RGBToHex(levelResult.ThemeColour));
            }

            // The placeholder is filled after the loop because the success count is only known
            // then. For example, 2 of 3 gives 66.666..., shown as 66.67.
            html = html.Replace("success_perc", (levelSuccessCount * 100 / levelResults.Count).ToString("##.##"));

            html += strResults;

            html += "</table></body></html>";

            report.Write(html);
            report.Flush();
            report.Close();

            VerticesEngine.Profile.vxPlayerProfileManager.DefaultProfile.OpenURL(System.IO.Path.Combine(path, "index.html"));
        }

        public void SaveCSV(string gameMode)
        {
            var path = System.IO.Path.Combine(vxIO.LogDirectory, "unittests", gameMode);
            vxIO.EnsureDirExists(path);
            System.IO.StreamWriter report = new System.IO.StreamWriter(System.IO.Path.Combine(path, RunName + ".csv"));

            // One unquoted row per level, in the order the levels were added.
            report.WriteLine("LevelIndex,LevelName,Result,Description");
            foreach (var levelResult in levelResults)
            {
                report.WriteLine(String.Format("{0},{1},{2},{3}", levelResult.LevelIndex, levelResult.LevelName, levelResult.Success, levelResult.ResultDescription));
            }

            report.Close();

            VerticesEngine.Profile.vxPlayerProfileManager.DefaultProfile.OpenURL(System.IO.Path.Combine(path, RunName + ".csv"));
        }
    }
}
