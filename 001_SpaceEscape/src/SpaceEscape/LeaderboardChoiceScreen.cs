/*
 * Shows a menu of game modes whose global leaderboards can be opened; picking a mode pushes a new
 * LeaderboardDialog scene through vxSceneManager. The constructor passes the title key to the base
 * menu screen, and LoadContent builds the entries and attaches their handlers. The mode handlers
 * differ only in the GamePlayType they pass; all of them use the same ID.GlobalLeaderboardAltitude
 * value. The Back entry reuses the base screen's OnCancel.
 */
using SpaceEscape;
using System.Timers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Input.Events;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Menus;
using SpaceEscape.UI;
using Microsoft.Xna.Framework.Input;

namespace SpaceEscape
{
    /// <summary>Menu for choosing which game mode's global leaderboard to view.</summary>
    public class LeaderboardChoiceScreen : vxMenuBaseScreen
    {
        #region Methods
        /// <summary>Constructor.</summary>
        public LeaderboardChoiceScreen() : base(PZBLocKeys.Profile_GlobalLeaderboards)
        {
        }

        /// <summary>Loads the menu entries for this screen.</summary>
        public override void LoadContent()
        {
            // Runs the base screen's setup before any entries are added to MenuEntries.
            base.LoadContent();

            vxMenuEntry BasicGameMenuEntry = new vxMenuEntry(this, PZBLocKeys.GameMode_SprintToOrbit);
            vxMenuEntry DogFightMenuEntry = new vxMenuEntry(this, PZBLocKeys.GameMode_FighterEscape);
            vxMenuEntry TowerDodgeEntry = new vxMenuEntry(this, "Tower Dodge");
            vxMenuEntry InsaneModeMenuEntry = new vxMenuEntry(this, PZBLocKeys.GameMode_InsaneMode);
            vxMenuEntry BackMenuEntry = new vxMenuEntry(this, PZBLocKeys.Menu_Action_Back);

            // The handler names and the modes they open do not line up one to one: Sprint to Orbit
            // opens GamePlayType.MissileRace, and Fighter Escape opens DogFight.
            BasicGameMenuEntry.Selected += BasicGameMenuEntry_Selected;
            DogFightMenuEntry.Selected += FighterEscapeMenuEntry_Selected;

            TowerDodgeEntry.Selected += TowerDodgeMenuEntry_Selected;
            InsaneModeMenuEntry.Selected += InsaneModeMenuEntry_Selected;
            BackMenuEntry.Selected += OnCancel;

            MenuEntries.Add(BasicGameMenuEntry);
            MenuEntries.Add(DogFightMenuEntry);
            MenuEntries.Add(InsaneModeMenuEntry);
            MenuEntries.Add(BackMenuEntry);
            // The cursor is shown only for keyboard or mouse input and hidden for any other input
            // type, so it is set again every time the content loads.
            vxInput.IsCursorVisible = vxInput.InputType == InputType.KeyBoard || vxInput.InputType == InputType.Mouse;
        }

        void BasicGameMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            //Generate the scene and add it.
            vxSceneManager.AddScene(new LeaderboardDialog(ID.GlobalLeaderboardAltitude, GamePlayType.MissileRace));
        }

        void FighterEscapeMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            //Generate the scene and add it.
            vxSceneManager.AddScene(new LeaderboardDialog(ID.GlobalLeaderboardAltitude, GamePlayType.DogFight));
        }

        void TowerDodgeMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            //Generate the scene and add it.
            vxSceneManager.AddScene(new LeaderboardDialog(ID.GlobalLeaderboardAltitude, GamePlayType.TowerEScape));
        }

        void InsaneModeMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            //Generate the scene and add it.
            vxSceneManager.AddScene(new LeaderboardDialog(ID.GlobalLeaderboardAltitude, GamePlayType.Insane));
        }
        #endregion
    }
}
