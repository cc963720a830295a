/*
 * Drives one numbered Puzzle level, with scoring turned off. Finishing loads the next number, and
 * past level 40 it returns to the title screen. Reloading rebuilds the same level, and the Puzzle
 * tutorial appears once, on level 1. This class does not override OnSaveResults, so no per-level
 * stats are written here.
 */
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using VerticesEngine;
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.UI;
using VerticesEngine.Screens.Async;
using VerticesEngine.Utilities;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI.Themes;
using Microsoft.Xna.Framework.Input;

namespace ChaoticWorkshop.BaseGame
{
    public class BaseGamePuzzleLevel : BaseGameLevel
    {
        public BaseGamePuzzleLevel(int levelNumber)
            : base(BaseGameMode.Puzzle, levelNumber)
        {
            
        }

        public override void LoadNextLevel()
        {
            base.LoadNextLevel();

            // The increment comes after the base call, and finishing level 40 gives 41, which
            // leads to the title screen.
            LevelNumber += 1;
            if (LevelNumber > 40)
            {
                vxLoadingScreen.Load(Engine, false, null, new vxTitleScreen(2));
                return;
            }
            vxLoadingScreen.Load(Engine, true, PlayerIndex.One, new BaseGamePuzzleLevel(LevelNumber));
        }

        public override void ReloadCurrentLevel()
        {
            base.ReloadCurrentLevel();

            vxLoadingScreen.Load(Engine, true, PlayerIndex.One, new BaseGamePuzzleLevel(LevelNumber));
        }

        public override void UpdateScene()
        {
            // This is set on every update, so scoring stays off for the whole level.
            IsScoringEnabled = false;

            // Clearing the profile flag first means the tutorial is added only once.
            if (LevelNumber == 1 && ChaoticProfile.PlayerProfile.ShowPuzzleModeTutorial)
            {
                ChaoticProfile.PlayerProfile.ShowPuzzleModeTutorial = false;
                vxSceneManager.AddScene(new LevelTutorialScreen(0), PlayerIndex.One);
            }

            base.UpdateScene();
        }
    }
}
