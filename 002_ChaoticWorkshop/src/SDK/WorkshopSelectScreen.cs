/*
 * Provides the Workshop menu screen with three entries. One opens the blueprint Workshop dialog,
 * one opens the mod manager, and one leaves through the screen's cancel handler.
 */
using VerticesEngine;
using Microsoft.Xna.Framework;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;

namespace ChaoticWorkshop.SDK
{
    public class WorkshopSelectScreen : vxMenuBaseScreen
    {
        /// <summary>
        /// The cast throws InvalidCastException if the engine's current scene is not a
        /// ChaoticBaseLevelScene.
        /// </summary>
        public ChaoticBaseLevelScene CurrentLevel
        {
            get
            {
                return (ChaoticBaseLevelScene)Engine.CurrentScene;
            }
        }

        vxMenuEntry blueprintsGameMenuEntry;
        vxMenuEntry modsGameMenuEntry;
        vxMenuEntry quitGameMenuEntry;

        public WorkshopSelectScreen() : base("Workshop")
        {
        }

        public override void LoadContent()
        {
            // Entries are built after the base screen loads, and the entry handlers push new
            // dialogs on top of this menu rather than replacing it.
            base.LoadContent();

            blueprintsGameMenuEntry = new vxMenuEntry(this, "Blueprints");
            modsGameMenuEntry = new vxMenuEntry(this, vxLocalisationKey.Mods);
            quitGameMenuEntry = new vxMenuEntry(this, vxLocalisationKey.Quit);

            blueprintsGameMenuEntry.Selected += (e, h) =>
            {
                vxSceneManager.AddScene(new SDK.SteamWorkshopsDialog());
            };
            modsGameMenuEntry.Selected += (e, h) =>
            {
                // The mod manager is opened with an empty string argument.
                vxSceneManager.AddScene(new vxModManagerDialog(""));
            };

            quitGameMenuEntry.Selected += OnCancel;

            MenuEntries.Add(blueprintsGameMenuEntry);
            MenuEntries.Add(modsGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }
    }
}
