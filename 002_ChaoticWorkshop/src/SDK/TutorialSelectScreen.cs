using Plugin.CurrentActivity;
using Android.App;
using Android.Content;
using VerticesEngine;
using VerticesEngine.Input;
using VerticesEngine.Utilities;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Controls;
using Android.Content.Res;
using Newtonsoft.Json;
using Android.Views;

namespace  ChaoticWorkshop.SDK {

    public class TutorialSelectScreen : vxMenuBaseScreen
    {
        /// <summary>
        /// Throws an invalid cast if the current scene isn't a ChaoticBaseLevelScene.
        /// </summary>
        public ChaoticBaseLevelScene CurrentLevel => (ChaoticBaseLevelScene)Engine.CurrentScene;
        vxMenuEntry quitGameMenuEntry;

        public TutorialSelectScreen() : base("Tutorials")
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();
            // Each game mode adds its own tutorial entries first, so "Back" always ends up last.
            foreach (IChaoticGameMode gm in ChaoticGameModeManager.GameModes) {
                gm.RegisterTutorials(this);
            }

            quitGameMenuEntry = new vxMenuEntry(this, "Back");
            quitGameMenuEntry.Selected += OnCancel;
            MenuEntries.Add(quitGameMenuEntry);
        }

    }



}
