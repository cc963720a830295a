/*
 * Editor-state enums and the contract a game mode fills: its title, description and key, the main
 * menu and criteria dialog it builds, and the tutorials it adds to a selection screen.
 */
using VerticesEngine.Graphics;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Menus;

namespace ChaoticWorkshop.SDK
{
    public enum SnapMode
    {
        On,
        Off
    }

    public enum ToolboxStatus
    {
        Open,
        Closed
    }

    public enum LevelSelectionMode
    {
        MouseSelect,
        RopeAdd,
        None
    }

    public interface IChaoticGameMode
    {
        string Title { get; }
        string Description { get; }
        string GetGameModeKey { get; }

        vxMenuBaseScreen GetMainMenuScreen();

        vxDialogBase GetCriteriaScreen();

        void RegisterTutorials(TutorialSelectScreen tutorialSelectScreen);
    }
}
