/*
 * Builds the tutorials menu. Its entries open the tutorial screen, an enemies dialog or a
 * power-ups dialog, and the last entry backs out through the screen's cancel path. LoadContent
 * creates the entries, stores them in fields and hooks them to handlers. It does this again each
 * time it runs.
 */
using Microsoft.Xna.Framework;

using VerticesEngine;
using VerticesEngine.Input.Events;
using SpaceEscape.UI;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Menus;

namespace SpaceEscape
{
    public class HowToPlayScreen : vxMenuBaseScreen
    {
        #region Fields
        vxMenuEntry howToPlayMenuEntry;
        vxMenuEntry enemiesMenuEntry;
        vxMenuEntry powerupsMenuEntry;
        vxMenuEntry quitGameMenuEntry;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public HowToPlayScreen()
            : base("Tutorials")
        {

        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            // Create our menu entries.
            howToPlayMenuEntry = new vxMenuEntry(this, "Menu/Tutorials");
            enemiesMenuEntry = new vxMenuEntry(this, "Game/Enemies/Enemies");
            powerupsMenuEntry = new vxMenuEntry(this, "Game/PowerUps/powerUps");
            quitGameMenuEntry = new vxMenuEntry(this, "Menu/Action/Back");

            // Each content entry gets its own handler that pushes one new scene through
            // vxSceneManager.
            howToPlayMenuEntry.Selected += HowToPlayMenuEntry_Selected;
            enemiesMenuEntry.Selected += EnemiesMenuEntry_Selected;
            powerupsMenuEntry.Selected += PowerupsMenuEntry_Selected;
            // Back reuses OnCancel rather than a handler of its own.
            quitGameMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(howToPlayMenuEntry);
            // Entries are added in the same order their handlers are wired above, with back last.
            MenuEntries.Add(enemiesMenuEntry);
            MenuEntries.Add(powerupsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }
        #endregion

        #region Handle Input
        void HowToPlayMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // Passes 0 to the tutorial screen's constructor. A new screen is built on every
            // selection.
            vxSceneManager.AddScene(new TutorialBaseScreen(0));
        }
        void EnemiesMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // A fresh dialog instance is created each time, so no dialog state carries over
            // between visits.
            vxSceneManager.AddScene(new EnemiesDialog());
        }

        void PowerupsMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxSceneManager.AddScene(new PowerUpsDialog());
        }

        #endregion
    }
}
