#if ANDROID
using Plugin.CurrentActivity;
#endif
#if ANDROID
using Android.App;
#endif
#if ANDROID
using Android.Content;
#endif
using VerticesEngine;
using VerticesEngine.Input;
using VerticesEngine.Utilities;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Controls;
#if ANDROID
using Android.Content.Res;
#endif
using Newtonsoft.Json;
#if ANDROID
using Android.Views;
#endif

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
