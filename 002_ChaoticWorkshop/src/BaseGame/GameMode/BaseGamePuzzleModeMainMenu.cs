/*
 * Supplies the puzzle mode's three menu textures to the shared main-menu layout, and opens the
 * puzzle level-select screen when the launch button is pressed.
 */
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.BaseGame.GameMode
{
    public class BaseGamePuzzleModeMainMenu : BaseGameModeMainMenu
    {
        /// <summary>
        /// These are static and assigned outside this class. The base menu reads their sizes while
        /// loading, so they must be set before it loads.
        /// </summary>
        public static Texture2D PreviewImage,PreviewLogo,LaunchButton;

        public BaseGamePuzzleModeMainMenu(IChaoticGameMode gameMode) : base(gameMode)
        {
        }

        protected override Texture2D GetMainImage()
        {
            return PreviewImage;
        }

        protected override Texture2D GetMainLogoImage()
        {
            return PreviewLogo;
        }

        protected override Texture2D GetLaunchImage()
        {
            return LaunchButton;
        }

        protected override void OnBeginClick()
        {
            vxSceneManager.AddScene(new BaseGamePuzzleModeLevelSelectScreen(1, false));
        }
    }
}
