/*
 * Works through a numbered series of level files one scene at a time and resaves each with a blank
 * start image. Each instance loads the file chosen by type and number, then counts scene updates.
 * It saves on update 25 and on update 26 hands over, through the loading screen, to a fresh
 * instance for the next number. The chain ends once the number passes the maximum: a completion
 * message box appears and the cursor hidden at load is shown again.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Screens.Async;
using VerticesEngine.UI;
using VerticesEngine.UI.MessageBoxs;

namespace ChaoticWorkshop.BaseGame
{
    public class LevelContentGen : ChaoticBaseLevelScene
    {
        /// <summary>
        /// Number of scene updates the loaded level runs before its file is resaved.
        /// </summary>
        const int SCREENSHOT_TIME = 25;
        int Chapter;
        LevelContentGenType LevelContentGenType;
        int UpdateCount = 0;
        /// <summary>
        /// Last level number to process; the constructor replaces this default with its maxLevel
        /// argument.
        /// </summary>
        int MAX_LVL = 50;

        public LevelContentGen(int levelNumber, int maxLevel, LevelContentGenType levelContentGenType)
            : base(vxStartGameMode.File, "")
        {
            LevelNumber = levelNumber;
            this.MAX_LVL = maxLevel;
            this.LevelContentGenType = levelContentGenType;

            // Ten levels per chapter: levels 1 to 10 map to chapter 1, and level 11 maps to
            // chapter 2.
            var chapter = Math.Ceiling(levelNumber / 10d);
            Chapter = (int)chapter;
            // Pads single-digit numbers, so level 7 becomes level07.sbx and level 12 becomes
            // level12.sbx; Intro paths use the unpadded number instead.
            string line = levelNumber < 10 ? "level0" : "level";
            string levelfile = line + levelNumber + ".sbx";

            switch (this.LevelContentGenType)
            {
                case LevelContentGenType.Intro:
                    FilePath = "Content/Levels/Intros/Intro" + levelNumber + ".sbx";
                    break;
                case LevelContentGenType.Puzzle:
                    FilePath = "Content/Levels/Puzzle/" + chapter + "/" + levelfile;
                    break;
                case LevelContentGenType.Chaos:
                    FilePath = "Content/Levels/Chaos/" + chapter + "/" + levelfile;
                    break;
            }


            // Zero transition times make each scene in the chain switch in instantly.
            TransitionOnTime = TimeSpan.FromSeconds(0.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);

            overrideSolnItems = true;
        }

        public override void LoadContent()
        {
            vxDebug.CommandUI.Echo("");
            vxDebug.CommandUI.Echo("");
            vxDebug.CommandUI.Echo(string.Format("Generating '{0}{1}'", LevelContentGenType, LevelNumber));
            vxDebug.CommandUI.Echo(new string('-', 125));
            base.LoadContent();

            // The cursor stays hidden for the whole chain and is shown again only after the last
            // level.
            vxInput.IsCursorVisible = false;
        }

        public override void UpdateScene()
        {
            UpdateCount++;


            if (UpdateCount == SCREENSHOT_TIME)
            {
                // All three types clear LevelStartImage to the blank texture and save; only the
                // logged message differs.
                switch (this.LevelContentGenType)
                {
                    case LevelContentGenType.Intro:
                        vxDebug.CommandUI.Echo("Clearing Intro Images");
                        LevelStartImage = vxInternalAssets.Textures.Blank;
                        SaveFile(false, false);
                        break;
                    case LevelContentGenType.Puzzle:
                        vxDebug.CommandUI.Echo("Creating Base Image");
                        LevelStartImage = vxInternalAssets.Textures.Blank;
                        SaveFile(false, false);
                        break;
                    case LevelContentGenType.Chaos:
                        vxDebug.CommandUI.Echo("Creating Base Image");
                        LevelStartImage = vxInternalAssets.Textures.Blank;
                        SaveFile(false, false);
                        break;
                }
            }
 

            // Fires once, on the update after the save, so the file is written before the next
            // level loads.
            if (LevelNumber <= MAX_LVL)
                if (UpdateCount == SCREENSHOT_TIME+1)
                    LoadNextLevel();

            base.UpdateScene();
        }

        public override void LoadNextLevel()
        {
            base.LoadNextLevel();


            // Incrementing before the check makes the last level end the chain: with MAX_LVL 50,
            // level 50 becomes 51 and the message box is shown.
            LevelNumber++;

            if (LevelNumber <= MAX_LVL)
                vxLoadingScreen.Load(Engine, true, PlayerIndex.One, new LevelContentGen(LevelNumber, MAX_LVL, LevelContentGenType));
            else
            {
                vxSceneManager.AddScene(new vxMessageBox("Level Generation Completed Successfully.", "Complete"));
                vxInput.IsCursorVisible = true;
            }
        }

        /// <summary>
        /// Left empty so a reload request does nothing during generation.
        /// </summary>
        public override void ReloadCurrentLevel()
        {

        }
    }
}
