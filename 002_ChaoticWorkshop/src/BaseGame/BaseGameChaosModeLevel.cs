/*
 * Drives one numbered level of Chaos mode, with scoring turned on. Finishing a level loads the
 * next number, and past level 40 it returns to the title screen. Reloading builds a fresh instance
 * with the same number. The Chaos tutorial is shown once, on level 1. Saving results unlocks the
 * following level and keeps the best clamped score in the player profile.
 */
using System;
using System.Linq;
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
    public class BaseGameChaosModeLevel : BaseGameLevel
    {   
        public BaseGameChaosModeLevel(int levelNumber)
            : base(BaseGameMode.Chaos, levelNumber)
        {
            
        }

        public override void LoadNextLevel()
        {
            // The base step runs before LevelNumber changes, so it still sees the finished level's
            // number.
            base.LoadNextLevel();

            LevelNumber += 1;
            // Levels run from 1 to 40, so finishing level 40 makes this 41 and leaves for the
            // title screen instead of building a level.
            if (LevelNumber > 40)
            {
                vxLoadingScreen.Load(Engine, false, null, new vxTitleScreen(2));
                return;
            }
            vxLoadingScreen.Load(Engine, true, PlayerIndex.One, new BaseGameChaosModeLevel(LevelNumber));
        }

        public override void ReloadCurrentLevel()
        {
            base.ReloadCurrentLevel();

            vxLoadingScreen.Load(Engine, true, PlayerIndex.One, new BaseGameChaosModeLevel(LevelNumber));
        }

        public override void UpdateScene()
        {
            IsScoringEnabled = true;

            // The flag is cleared before the tutorial is added, so later UpdateScene calls on
            // level 1 do not add it again.
            if (LevelNumber == 1 && ChaoticProfile.PlayerProfile.ShowChaoticModeTutorial)
            {
                ChaoticProfile.PlayerProfile.ShowChaoticModeTutorial = false;
                vxSceneManager.AddScene(new LevelTutorialScreen(0), PlayerIndex.One);
            }

            

            base.UpdateScene();
        }

        protected override void OnSaveResults(ChaoticWorkshop.SDK.UI.Dialogs.LevelInfo LevelInfo)
        {
            try
            {
                // Any exception from this lookup, such as when no entry follows the last level, is
                // swallowed so the score below is still saved.
                ChaoticProfile.PlayerProfile.ChaoticStats[LevelNumber + 1].Locked = false; //<- unlock next level
            }
            catch
            {

            }

            // The stored score only rises. With a stored 2 and a new 1 it stays 2, and a new 5 is
            // clamped to 3.
            ChaoticProfile.PlayerProfile.ChaoticStats[LevelNumber].LevelScore =
                Math.Max(MathHelper.Clamp(LevelInfo.Score, 0, 3), ChaoticProfile.PlayerProfile.ChaoticStats[LevelNumber].LevelScore);

            ChaoticProfile.Save();
        }
    }
}
