/*
 * Describes the puzzle game mode: its title, its description, a key from an enum name, and
 * factories for its main menu and criteria dialog. Unlike chaos mode, it registers two tutorial
 * entries, and each entry's Selected handler pushes a tutorial scene for player one.
 */
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Input.Events;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Menus;

namespace ChaoticWorkshop.BaseGame.GameMode
{
    public class BaseGamePuzzleMode : IChaoticGameMode
    {
        public string Title => "Puzzle Mode";
        public string Description => "Put your enginuity to the test in completing dozens of challegnges in Puzzle Mode!";
        public string GetGameModeKey => ChaoticGameModeType.Puzzle.ToString();

        public vxMenuBaseScreen GetMainMenuScreen()
        {
            return new BaseGamePuzzleModeMainMenu(this);
        }

        public void RegisterSettings(vxSettingsMenuScreen settingsMenuScreen)
        {
        }

        public void RegisterTutorials(TutorialSelectScreen tutorialSelectScreen)
        {
            // Both entries are created against the tutorial screen but only appear once they are
            // added to its MenuEntries below.
            vxMenuEntry tutorialMenuEntry = new vxMenuEntry(tutorialSelectScreen, "Basic Puzzle Tutorial");
            vxMenuEntry sandboxTutorialMenuEntry = new vxMenuEntry(tutorialSelectScreen, "Sandbox Tutorial");
            tutorialMenuEntry.Selected += LvlTutorialMenuEntry_Selected;
            sandboxTutorialMenuEntry.Selected += SndBxTutorialMenuEntry_Selected;

            tutorialSelectScreen.MenuEntries.Add(tutorialMenuEntry);
            tutorialSelectScreen.MenuEntries.Add(sandboxTutorialMenuEntry);
        }

        void LvlTutorialMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // Pushes the level tutorial starting at 0, always for player one whatever the event's
            // player index.
            vxSceneManager.AddScene(new LevelTutorialScreen(0), PlayerIndex.One);
        }

        void SndBxTutorialMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxSceneManager.AddScene(new SandboxTutorialScreen(0), PlayerIndex.One);
        }
        /// <summary>
        /// Returns a new dialog on each call.
        /// </summary>
        public vxDialogBase GetCriteriaScreen()
        {
            return new BaseGamePuzzleCriteriaDialog();
        }
    }
}
