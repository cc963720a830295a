/*
 * A level scene set up to run behind the main menu: it reports itself as the menu background,
 * can't be paused, hides its in-game GUI and isn't dimmed when other screens cover it.
 */
using VerticesEngine.UI.Menus;

namespace SpaceEscape
{
    public class MainMenuBackgroundScreen : LevelScreenBaseClass
    {
        protected override bool IsMainMenuBackground
        {
            get
            {
                return true;
            }
        }

        public MainMenuBackgroundScreen()
        {
            IsPausable = false;
            IsStartBackground = true;
            IsGUIVisible = false;

            IsSceneDimmedOnCover = false;
        }
    }
}
