/*
 * Builds the in-game pause menu with resume, tutorials, settings and exit entries, plus a separate
 * review button in the bottom-right of the viewport. Resume goes through OnCancel, tutorials and
 * settings push their screens, and exit opens a confirmation box whose acceptance sends the scene
 * manager back to the main menu. The review button opens the store page for the configured store
 * id.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Input.Events;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.UI.Menus;
using static VerticesEngine.Profile.vxPlatform;

namespace SpaceEscape
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    public class PauseScreen : vxMenuBaseScreen
    {
        // <summary>
        /// Constructor.
        /// </summary>
        public PauseScreen() : base("Pause")
        {

        }
        #region Fields
        vxMenuEntry resumeGameMenuEntry;
        vxMenuEntry upgradeMenuEntry;
        vxMenuEntry howToPlayMenuEntry;
        vxMenuEntry SettingsMenuEntry;
        vxMenuEntry quitGameMenuEntry;
        vxButtonControl reviewBtn;
        #endregion

        public override void LoadContent()
        {
            base.LoadContent();

            resumeGameMenuEntry = new vxMenuEntry(this, PZBLocKeys.Menu_Action_Resume);
            howToPlayMenuEntry = new vxMenuEntry(this, "Menu/Tutorials");
            SettingsMenuEntry = new vxMenuEntry(this, PZBLocKeys.Menu_Settings);
            vxMenuEntry reviewMenuEntry;
            reviewMenuEntry = new vxMenuEntry(this, "Menu/Misc/LeaveAReview");
            quitGameMenuEntry = new vxMenuEntry(this, PZBLocKeys.Menu_Exit);

            // Resume is wired to OnCancel, so resuming behaves like backing out of this menu.
            resumeGameMenuEntry.Selected += OnCancel;
            howToPlayMenuEntry.Selected += HowToPlayMenuEntry_Selected;
            SettingsMenuEntry.Selected += MenuEntry_Graphics_Selected;
            // Exit goes through a confirmation box rather than leaving the level directly.
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(howToPlayMenuEntry);
            MenuEntries.Add(SettingsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            // Created at Vector2.Zero because its final position depends on its own size, which is
            // changed just below.
            reviewBtn = new vxButtonControl("Menu/Misc/LeaveAReview", Vector2.Zero);
            reviewBtn.Clicked += ReviewBtn_Clicked;

            // Resizes from the button's default size: a 60-high, 200-wide button becomes 40 high
            // and 300 wide. This must happen before the position is computed.
            reviewBtn.Height = reviewBtn.Height*2/3;
            reviewBtn.Width = reviewBtn.Width*3/2;
            // Puts the button's bottom-right corner at the viewport's bottom-right, then moves it
            // 30 units left and 30 up, scaled by vxLayout.Scale.
            reviewBtn.Position = new Vector2(Viewport.Width- reviewBtn.Width, Viewport.Height- reviewBtn.Height)+new Vector2(-30, -30)* vxLayout.Scale;
            UIManager.Add(reviewBtn);
        }
        void HowToPlayMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxSceneManager.AddScene(new HowToPlayScreen(), e.PlayerIndex);
        }

        void MenuEntry_Graphics_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxSceneManager.AddScene(new vxSettingsMenuScreen(), e.PlayerIndex);
        }

        void ReviewBtn_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            VerticesEngine.Profile.vxPlatform.Player.OpenStorePage(ID.StoreId);
        }
        
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            vxMessageBox test;
            test = new vxMessageBox(vxLocalizer.GetText("QuitConfirm"), "Pause");
            test.Accepted += ConfirmQuitMessageBoxAccepted;

            // Passes ControllingPlayer as the owner, not the player index from the selection
            // event.
            vxSceneManager.AddScene(test, ControllingPlayer);
        }

        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Accepting leaves the level and returns to the main menu.
            vxSceneManager.GoToMainMenu();
        }
    }
}
