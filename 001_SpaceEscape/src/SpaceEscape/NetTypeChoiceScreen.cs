/*
 * Builds the network-type menu: LoadContent creates five entries, attaches a Selected handler to
 * each and adds them to MenuEntries, whose order is the order shown on screen. Choosing single
 * player opens GamePlayChoiceScreen through vxSceneManager with the selecting player's index, and
 * Back is wired to the base OnCancel.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Controls;
using VerticesEngine.Input.Events;
using VerticesEngine.Net;

namespace SpaceEscape
{
    /// <summary>
    /// A Class create to designate network type
    /// </summary>
    public class NetTypeChoiceScreen : vxMenuBaseScreen
    {
		//Declare member variables
		private vxMenuEntry singlePlayerMenuEntry;
		private vxMenuEntry LANMenuEntry;
		private vxMenuEntry playWithFriendMenuEntry;
		private vxMenuEntry autoJoinMenuEntry;
		private vxMenuEntry exitMenuEntry;

		public NetTypeChoiceScreen() : base("Game/Core/GameName")
        {
        }

		public override void LoadContent()
		{
			base.LoadContent();

			singlePlayerMenuEntry = new vxMenuEntry(this, Strings.SinglePlayer);
			autoJoinMenuEntry = new vxMenuEntry(this, Strings.AutoJoin);
			playWithFriendMenuEntry = new vxMenuEntry(this, Strings.InviteFriend);
			LANMenuEntry = new vxMenuEntry(this, Strings.LANGame);

			exitMenuEntry = new vxMenuEntry(this, Strings.Back);

			singlePlayerMenuEntry.Selected += SinglePlayerMenuEntry_Selected;
			playWithFriendMenuEntry.Selected += PlayWithFriendMenuEntry_Selected;
			autoJoinMenuEntry.Selected += AutoJoinMenuEntry_Selected;
			LANMenuEntry.Selected += LANMenuEntry_Selected;
			exitMenuEntry.Selected += OnCancel;

			// Auto join is added before invite friend, so the on-screen order differs from the
			// order the entries are created in above.
			MenuEntries.Add(singlePlayerMenuEntry);
			MenuEntries.Add(autoJoinMenuEntry);
            MenuEntries.Add(playWithFriendMenuEntry);
			MenuEntries.Add(LANMenuEntry);

			
			MenuEntries.Add(exitMenuEntry);
		}

		void SinglePlayerMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
		{
			vxSceneManager.AddScene(new GamePlayChoiceScreen(), e.PlayerIndex);
		}

		void AutoJoinMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
		{
		}

		void PlayWithFriendMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
		{
		}

		void LANMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
		{
		}
	}
}
