/*
 * Describes the chaos game mode to the rest of the game: its title and description text, a key
 * taken from an enum name, and factories for its main menu and criteria dialog. It registers no
 * settings and no tutorials.
 */
using ChaoticWorkshop.SDK;
using VerticesEngine;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Menus;

namespace ChaoticWorkshop.BaseGame.GameMode
{
    public class BaseGameChaosMode : IChaoticGameMode
    {
        public string Title => "Chaotic Workshop Chaos Mode";

        public string Description => "Cause as much destruction as you can in as clever a way as possible!";

        /// <summary>
        /// The key is the enum member's name, so renaming that member changes the key.
        /// </summary>
        public string GetGameModeKey => ChaoticGameModeType.Chaos.ToString();

        public vxMenuBaseScreen GetMainMenuScreen()
        {
            return new BaseGameChaosModeMainMenu(this);
        }

        public void RegisterSettings(vxSettingsMenuScreen settingsMenuScreen)
        {
        }

        public void RegisterTutorials(TutorialSelectScreen tutorialSelectScreen)
        {
        }
        public vxDialogBase GetCriteriaScreen()
        {
            return new BaseGameChaosModeCriteriaDialog();
        }
    }

}
