/*
 * Presents the single-player game-mode menu. Choosing an entry opens a ship-selection screen for
 * that mode with no network game type. LoadContent builds each entry, hooks it to a handler and
 * adds it to the menu, then sets cursor visibility from the current input type.
 */
using Microsoft.Xna.Framework;

using VerticesEngine;
using VerticesEngine.Input.Events;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Menus;
using VerticesEngine.Input;
using SpaceEscape.UI;

namespace SpaceEscape
{
    public class GamePlayChoiceScreen : vxMenuBaseScreen
    {
        public GamePlayChoiceScreen() : base("Select Game Mode")
		{

		}
        public override void LoadContent()
        {
            base.LoadContent();

            // Each entry's caption comes from its game type's display name, so the menu text
            // follows GamePlayType rather than fixed strings.
            vxMenuEntry basicGameMenuEntry = new vxMenuEntry(this, GamePlayType.MissileRace.GetDisplayName());
            vxMenuEntry fighterEscapeMenuEntry = new vxMenuEntry(this, GamePlayType.DogFight.GetDisplayName());
            vxMenuEntry towerDodgeMenuEntry = new vxMenuEntry(this, GamePlayType.TowerEScape.GetDisplayName());
            vxMenuEntry insaneGameMenuEntry = new vxMenuEntry(this, GamePlayType.Insane.GetDisplayName());
            vxMenuEntry backMenuEntry = new vxMenuEntry(this, PZBLocKeys.Menu_Exit);

            basicGameMenuEntry.Selected += BasicGameMenuEntry_Selected;
            fighterEscapeMenuEntry.Selected += FighterEscapeMenuEntry_Selected;
            towerDodgeMenuEntry.Selected += TowerDodgeMenuEntry_Selected;
            insaneGameMenuEntry.Selected += InsaneModeMenuEntry_Selected;
            // The back entry reuses the screen's OnCancel instead of a dedicated handler.
            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(basicGameMenuEntry);
            MenuEntries.Add(fighterEscapeMenuEntry);
            MenuEntries.Add(insaneGameMenuEntry);
            MenuEntries.Add(backMenuEntry);

            // The cursor is shown only for FreeCursor input. Any other input type hides it.
            vxInput.IsCursorVisible = vxInput.InputType == InputType.FreeCursor;
        }

        void BasicGameMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // Every handler passes the same None network type and true flag. Only the GamePlayType
            // argument differs between them.
            vxSceneManager.AddScene(new ShipSelectSliderUIScreen(GamePlayType.MissileRace, vxNetworkGameType.None, true));
        }
        void FighterEscapeMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxSceneManager.AddScene(new ShipSelectSliderUIScreen(GamePlayType.DogFight, vxNetworkGameType.None, true));
        }

        void TowerDodgeMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxSceneManager.AddScene(new ShipSelectSliderUIScreen(GamePlayType.TowerEScape, vxNetworkGameType.None, true));
        }

        void InsaneModeMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxSceneManager.AddScene(new ShipSelectSliderUIScreen(GamePlayType.Insane, vxNetworkGameType.None, true));
        }
    }
}
