/*
 * Sandbox menu screen. LoadContent adds four entries, and choosing the Sandbox entry opens a blank
 * level through the engine's loading screen.
 */
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Input.Events;
using VerticesEngine.Screens.Async;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Menus;


namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// Menu titled "Sandbox". Its entries are created in LoadContent, not in the constructor.
    /// </summary>
    public class SandboxSelectScreen : vxMenuBaseScreen
    {
        public SandboxSelectScreen() : base("Sandbox")
        {

        }

        public override void LoadContent()
        {
            base.LoadContent();

            // The first two labels come from localisation keys, and the other two are fixed
            // strings.
            vxMenuEntry sandboxPower = new vxMenuEntry(this, vxLocalisationKey.Sandbox_Sandbox);
            vxMenuEntry sandboxChallenges = new vxMenuEntry(this, vxLocalisationKey.Sandbox_Challenges);
            vxMenuEntry sandboxMods = new vxMenuEntry(this, "Mods");
            vxMenuEntry back = new vxMenuEntry(this, "Back");

            sandboxPower.Selected += sandboxPowerSelected;
            sandboxChallenges.Selected += SandboxChallengesSelected; ;
            // Back reuses the base screen's cancel handling.
            back.Selected += OnCancel;

            MenuEntries.Add(sandboxPower);
            MenuEntries.Add(sandboxChallenges);
            MenuEntries.Add(sandboxMods);
            MenuEntries.Add(back);
        }

        private void sandboxPowerSelected(object sender, PlayerIndexEventArgs e)
        {
            // Starts a new ChaoticBaseLevelScene in blank mode behind the loading screen,
            // controlled by player one.
            vxLoadingScreen.Load(Engine, true, PlayerIndex.One, new ChaoticBaseLevelScene(vxStartGameMode.Blank));
        }

        private void SandboxChallengesSelected(object sender, PlayerIndexEventArgs e)
        {
            
        }
    }
}
