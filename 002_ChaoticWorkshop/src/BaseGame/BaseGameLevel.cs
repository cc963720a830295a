/*
 * Builds a base-game level scene from a level number and registers the "lvl" console command. The
 * constructor derives the chapter from the level number, and that chapter picks both the folder
 * the sandbox file is loaded from and, in OnSetTheme, the level theme and diagram hue. The debug
 * command prints help, resets the current scene's file revision, or starts a LevelContentGen run
 * over a range of levels behind a loading screen.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.UI;
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Input.Events;
using VerticesEngine.Screens.Async;
using VerticesEngine.Utilities;
using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using FarseerPhysics.Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using System;
using System.IO;
using System.Linq;

namespace ChaoticWorkshop.BaseGame
{
    public class BaseGameLevel : ChaoticBaseLevelScene
    {

        protected BaseGameMode BaseGameMode;

        private int Chapter;

        public BaseGameLevel(BaseGameMode BaseGameMode, int levelNumber) : base(vxStartGameMode.File, "")
        {

            this.BaseGameMode = BaseGameMode;

            LevelNumber = levelNumber;

            // There are ten levels per chapter: levels 1 to 10 give chapter 1, level 11 gives
            // chapter 2, and level 20 also gives chapter 2.
            Chapter = (int)Math.Ceiling((double)levelNumber / 10);

            // Single-digit numbers get a leading zero, so level 7 becomes "level07.sbx" and level
            // 12 becomes "level12.sbx".
            var levelPath =  (levelNumber < 10 ? "level0" : "level") + levelNumber.ToString()+ ".sbx";

            var modePath = Path.Combine(vxIO.ContentRootPath, "Levels",BaseGameMode.ToString());


            FilePath = Path.Combine(modePath, Chapter.ToString(), levelPath);

            

            vxConsole.WriteLine("Opening CWS File " + FilePath);


        }

        protected override void OnSetTheme()
        {

            // Chapter 1 maps to BaseGameThemes value 0, and that enum value's name is the key into
            // ChaoticUI.LevelThemes.
            LevelTheme = ChaoticUI.LevelThemes[((BaseGameThemes)Chapter-1).ToString()];

            DiagramPostProcess.Hue = LevelTheme.DiagramHue;

        }

        [vxDebugMethod("lvl", "Update and Generate puzzle info such as success and start screenshots")]
        static void DebugCurrentLevel(vxEngine Engine,string[] args)
        {

            void help()
            {
                

                vxConsole.Echo("");
                vxConsole.Echo("Level Puzzle Generator");
                vxConsole.Echo("======================================");
                vxConsole.Echo("-dump                          Dumps all of the internal files from the gzip");
                vxConsole.Echo("-update [type] [start] [end]   Update the Puzzle Files. This will also clear out unneed image/thumbnails. type: -intro -update");
                vxConsole.Echo("");

            }

            // With no arguments, only the help text is printed.
            if (args.Length == 0)
            { help(); return; }

            // An unrecognised option matches no case and produces no output.
            switch (args[0])
            {
                case "-help":

                    help();
                    break;

                case "-resetrev":

                    // This cast expects the active scene to be a ChaoticBaseLevelScene.
                    ChaoticBaseLevelScene level = (ChaoticBaseLevelScene)Engine.CurrentScene;

                    level.SandBoxFile.Revision = "A-1";

                    vxConsole.Echo("File Revision Rest too: " + level.SandBoxFile.Revision);

                    break;


                case "-dump":

                    vxConsole.WriteError("NOT IMPLEMENTED YET");

                    break;

                case "-update":
                    
                    // By default, Chaos content is generated for levels 1 to 10.
                    int start = 1, end = 10;

                    LevelContentGenType type = LevelContentGenType.Chaos;



                    if(args.Length > 1)
                    {
                        if (args[1] == "-intro")
                        {
                            type = LevelContentGenType.Intro;
                            start = 1; end = 10;
                        }
                       
                    }

                    // A dash flag in args[1] shifts the range arguments by one place. So "lvl
                    // -update 3 7" reads the range from args[1] and args[2], while "lvl -update
                    // -intro 3 7" reads it from args[2] and args[3]. Any dash argument is skipped
                    // this way, but only "-intro" changes the type.
                    int argOffset = (args.Length > 1 && args[1].StartsWith("-")) ? 2 : 1;

                    // The range is replaced only when both start and end are given, and int.Parse
                    // throws on non-numeric text.
                    if(args.Length >= argOffset + 2)
                    {

                            start = int.Parse(args[argOffset]);
                            end = int.Parse(args[argOffset + 1]);

                    }

                    vxConsole.Echo(string.Format("Running on Level '{0}' to '{1}'", start, end));
                    
                    // Generation runs behind a loading screen owned by player one.
                    vxLoadingScreen.Load(Engine,true,PlayerIndex.One, new LevelContentGen(start, end,type));

                    break;

            }

        }
        
    }
}
