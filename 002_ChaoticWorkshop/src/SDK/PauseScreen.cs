/*
 * Runs the in-game pause menu: five menu entries handled by the base menu screen, plus a
 * store-listing button and a remove-ads button drawn at the bottom corners. LoadContent must run
 * before Update or Draw, because it creates both buttons those methods use. Selections mostly push
 * another scene over this one, while quitting first asks for confirmation and only then loads the
 * title screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Menus;
using VerticesEngine.Input.Events;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine;
using VerticesEngine.Monetization.Purchases;
using VerticesEngine.Screens.Async;

namespace ChaoticWorkshop.SDK
{
    public class PauseScreen : vxMenuBaseScreen
    {
        vxButtonControl reviewBtn, removeAdsBtn;
        vxMenuEntry resumeGameMenuEntry, lvlSelectGameMenuEntry, tutorialGameMenuEntry;
        vxMenuEntry settingsMenuEntry, quitGameMenuEntry;

        /// <summary>
        /// Casts the engine's current scene on every access, so it throws an InvalidCastException
        /// if this menu is opened over any other scene type; LoadContent reads it to label the
        /// second entry.
        /// </summary>
        public ChaoticBaseLevelScene CurrentLevel => (ChaoticBaseLevelScene)Engine.CurrentScene;

        public PauseScreen() : base("Paused") { }

        public override void LoadContent()
        {
            base.LoadContent();

            resumeGameMenuEntry = new vxMenuEntry(this, vxLocalisationKey.ResumeGame);
            lvlSelectGameMenuEntry = new vxMenuEntry(this, CurrentLevel.IsWorkshop ? "Workshop" : "Level Select");
            tutorialGameMenuEntry = new vxMenuEntry(this, vxLocalisationKey.AssetStudioTutorial);
            settingsMenuEntry = new vxMenuEntry(this, vxLocalisationKey.Settings);
            quitGameMenuEntry = new vxMenuEntry(this, vxLocalisationKey.QuitGame);

            resumeGameMenuEntry.Selected += OnCancel;
            lvlSelectGameMenuEntry.Selected += LvlSelectGameMenuEntry_Selected;
            tutorialGameMenuEntry.Selected += TutorialGameMenuEntry_Selected;
            settingsMenuEntry.Selected += SettingsMenuEntry_Selected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(lvlSelectGameMenuEntry);
            MenuEntries.Add(tutorialGameMenuEntry);
            MenuEntries.Add(settingsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            reviewBtn = new vxButtonControl(Engine, vxLocalisationKey.StoreListing, Vector2.Zero);
            reviewBtn.Clicked += ReviewBtn_Clicked;
            reviewBtn.ArtProvider.SpriteSheetRegion = new Rectangle(24, 72, 216, 72);
            reviewBtn.ArtProvider.DefaultHeight = (int)(84f * vxLayout.ScaleAvg);
            reviewBtn.ArtProvider.Padding = new Vector2(64f, 42f) * vxLayout.Scale;
            // Anchors to the bottom-right: x is viewport width minus button width minus 64 scaled
            // pixels, y is viewport height minus default height minus 16 scaled pixels; at scale 1
            // on 1280x720 with a 300-wide button that gives (916, 620).
            reviewBtn.Position = new Vector2(Viewport.Width - reviewBtn.Width - (64f * vxLayout.Scale.X), Viewport.Height - reviewBtn.ArtProvider.DefaultHeight - (16f * vxLayout.Scale.Y));

            removeAdsBtn = new vxButtonControl(Engine, vxLocalisationKey.RemoveAds, Vector2.Zero);
            removeAdsBtn.ArtProvider.Padding = new Vector2(64f, 42f) * vxLayout.Scale;
            // The click arguments are ignored; the purchase request goes straight to the shared
            // in-app product manager instance.
            removeAdsBtn.Clicked += (e, h) => vxInAppProductManager.Instance.PurchaseItem(InAppProductTypes.GoAddFree);
            removeAdsBtn.ArtProvider.SpriteSheetRegion = new Rectangle(24, 72, 216, 72);
            removeAdsBtn.ArtProvider.DefaultHeight = (int)(84f * vxLayout.ScaleAvg);
            // Mirrors the store button on the left edge, 64 scaled pixels in, and reuses the store
            // button's default height, which holds the same value, so both sit on one baseline.
            removeAdsBtn.Position = new Vector2(64f * vxLayout.Scale.X, Viewport.Height - reviewBtn.ArtProvider.DefaultHeight - (16f * vxLayout.Scale.Y));
        }

        void LvlSelectGameMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {

            // Workshop levels stack the workshop dialog over the pause menu and keep it open;
            // other levels drop the pause menu and open the main menu of the game mode picked by
            // the static index.
            if (CurrentLevel.IsWorkshop)
            {
                vxSceneManager.AddScene(new SteamWorkshopsDialog());
                return;
            }

            vxSceneManager.RemoveScene(this);

            vxSceneManager.AddScene(ChaoticGameModeManager.ToArray()[ChaoticGameModeBaseMainMenu.index].GetMainMenuScreen(), PlayerIndex.One);
        }

        void TutorialGameMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxSceneManager.AddScene(new TutorialSelectScreen(), e.PlayerIndex);
        }

        void ReviewBtn_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            Engine.Game.OpenStorePage(ID.StoreFullVersion);
        }

        void SettingsMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            vxSceneManager.AddScene(new vxSettingsMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// The two buttons are not in MenuEntries, so they get no update from the base pass and are
        /// updated here.
        /// </summary>
        public override void Update()
        {
            base.Update();
            reviewBtn.Update();
            removeAdsBtn.Update();
        }

        public override void Draw()
        {
            base.Draw();
            SpriteBatch.Begin();
            // Alpha is copied from TransitionAlpha every frame so the buttons fade with the menu;
            // they are drawn in their own Begin/End batch after the base draw.
            reviewBtn.ArtProvider.Alpha = TransitionAlpha;
            reviewBtn.Draw();
            removeAdsBtn.ArtProvider.Alpha = TransitionAlpha;
            removeAdsBtn.Draw();
            SpriteBatch.End();
        }

        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            vxMessageBox mb = new vxMessageBox(LanguagePack[vxLocalisationKey.QuitWarnHeader],
                                                              LanguagePack[vxLocalisationKey.QuitWarn]);

            mb.Accepted += ConfirmQuitMessageBoxAccepted;

            vxSceneManager.AddScene(mb, ControllingPlayer);
        }

        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            vxLoadingScreen.Load(Engine, false, null, new vxTitleScreen(2));
        }
    }
}
