/*
 * Builds and runs the title menu: the logo, entries for challenges, sandbox, workshop and options,
 * a Go Pro button, and a purchase entry shown until the ad-free product is bought. LoadContent
 * creates the entries, wires each Selected event and adds the entries in display order. Draw puts
 * the logo beneath whatever the base menu draws. The purchase entry is the exit entry relabelled;
 * both it and cancelling the menu go through OnCancel, which starts the purchase only on Android
 * and iOS.
 */
using VerticesEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Input.Events;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.Monetization.Purchases;
using VerticesEngine.Screens.Async;
using VerticesEngine.Screens;
using ChaoticWorkshop.SDK;
using static ChaoticWorkshop.SDK.InAppProductTypes;
using VerticesEngine.UI;
using VerticesEngine.Graphics;
using VerticesEngine.Profile;
using Color = Microsoft.Xna.Framework.Color;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

namespace ChaoticWorkshop.BaseGame
{
    public class MainMenuBaseScreen : vxMenuBaseScreen
    {
        vxMenuEntry playGameMenuEntry;
        vxMenuEntry workshopMenuEntry;
        vxMenuEntry sandboxMenuEntry;
        vxMenuEntry optionsMenuEntry;
        vxMenuEntry exitMenuEntry;
        static bool areAdsRunning = false;

        public MainMenuBaseScreen() : base("")
        {

        }

        public override void LoadContent()
        {
            base.LoadContent();

            ArtProvider.IsTitleBackgroundVisible = false;

            playGameMenuEntry = new vxMenuEntry(this, "Challenges", new Rectangle(992, 720, 32, 32));
            sandboxMenuEntry = new vxMenuEntry(this, vxLocalisationKey.Sandbox, new Rectangle(896, 720, 32, 32));
            workshopMenuEntry = new vxMenuEntry(this, vxLocalisationKey.Workshop, new Rectangle(864, 720, 32, 32));
            optionsMenuEntry = new vxMenuEntry(this, vxLocalisationKey.Options, new Rectangle(928, 720, 32, 32));
            exitMenuEntry = new vxMenuEntry(this, vxLocalisationKey.Quit, new Rectangle(832, 720, 32, 32));

            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            workshopMenuEntry.Selected += workshopMenuEntry_Selected;
            sandboxMenuEntry.Selected += SandboxMenuEntry_Selected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            // The exit entry routes to OnCancel, so choosing it behaves like backing out of the
            // menu rather than quitting.
            exitMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(sandboxMenuEntry);
            // The Workshop entry is listed only on Windows, macOS and Linux. On other platforms it
            // is built and wired but never shown.
            if (vxEngine.PlatformOS == vxPlatformOS.Windows || vxEngine.PlatformOS == vxPlatformOS.macOS || vxEngine.PlatformOS == vxPlatformOS.Linux)
            {
                MenuEntries.Add(workshopMenuEntry);
            }
            MenuEntries.Add(optionsMenuEntry);

            // The start screen's Go Pro button, top left over the intro level, opens the upgrade screen.
            var goProButton = new vxButtonControl(Engine, "Go Pro!", new Vector2(10, 10));
            goProButton.Clicked += LevelStart.GoProButton_Clicked;
            UIManager.Add(goProButton);

            // Until the ad-free product is purchased, the exit entry is relabelled Buy_Game, with
            // both key and text updated, and appended last. Once the product is bought, the entry
            // is left out.
            if (!vxInAppProductManager.Instance.GetProduct(GoAddFree).IsPurchased)
            {
                exitMenuEntry.LocalisationKey = vxLocalisationKey.Buy_Game;
                exitMenuEntry.Text = vxLocalizer.GetText(vxLocalisationKey.Buy_Game);
                MenuEntries.Add(exitMenuEntry);
            }
        }

        public override bool IsMainMenu => true;

        protected override void OnFirstUpdate()
        {
            base.OnFirstUpdate();

            // FontCacheLoad is pushed only on macOS, and on the first update rather than during
            // LoadContent.
            if (vxEngine.PlatformOS == vxPlatformOS.macOS)
            {
                vxSceneManager.AddScene(new FontCacheLoad());
            }
        }

        public override void Draw()
        {
            SpriteBatch.Begin("UI.Logo");
            // The logo's centre sits at half the width and a quarter of the height. Its origin is
            // the texture centre, so the logo is centred on that point.
            Vector2 position = new Vector2(Viewport.Bounds.Center.X, Viewport.Bounds.Height / 4);
            // Scale is Viewport.Height / 2 (integer division) over 470, so a 1080-pixel viewport
            // gives 540 / 470 ≈ 1.15. The colour fades with TransitionAlpha.
            vxGraphics.SpriteBatch.Draw(
                CartoonSandboxGame.LogoTexture,
                position,
                CartoonSandboxGame.LogoTexture.Bounds,
                Color.White * TransitionAlpha,
                0f,
                CartoonSandboxGame.LogoTexture.Bounds.Size.ToVector2() / 2f,
                Viewport.Height / 2 / 470f,
                SpriteEffects.None,
                0);
            SpriteBatch.End();

            // Base drawing comes after the logo, so the menu is layered over it.
            base.Draw();
        }

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Opens the main menu of the game mode last flipped to (the page the menu opens at), as
            // the pause screen does; this throws if no mode is registered.
            vxSceneManager.AddScene(ChaoticGameModeManager.ToArray()[ChaoticGameModeBaseMainMenu.index].GetMainMenuScreen(), PlayerIndex.One);
        }

        void workshopMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // The Workshop opens only for a signed-in default profile. Otherwise a message box
            // states that sign-in is required.
            if (vxPlayerProfileManager.DefaultProfile.IsSignedIn)
            {
                vxSceneManager.AddScene(new WorkshopSelectScreen());
            }
            else
            {
                vxSceneManager.AddScene(new vxMessageBox("You must be signed in to Steam first.", "Community", vxEnumButtonTypes.OK));
            }
        }

        void SandboxMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // Loads a blank ChaoticBaseLevelScene through vxLoadingScreen for player one.
            vxLoadingScreen.Load(Engine, true, PlayerIndex.One,
                new ChaoticBaseLevelScene(vxStartGameMode.Blank, ""));
        }

        /// <summary>
        /// Event handler for when the Options Menu Entry is selected
        /// </summary>
        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Passes through the index of the player who made the selection, unlike the other
            // entries, which use PlayerIndex.One or no index.
            vxSceneManager.AddScene(new vxSettingsMenuScreen(), e.PlayerIndex);
        }

        public override void OnCancel(PlayerIndex playerIndex)
        {
            // Does nothing once the product is owned or on desktop platforms, and never closes the
            // menu.
            if (!vxInAppProductManager.Instance.GetProduct(GoAddFree).IsPurchased)
            {
                if (vxEngine.PlatformOS == vxPlatformOS.Android || vxEngine.PlatformOS == vxPlatformOS.iOS)
                {
                    vxInAppProductManager.Instance.PurchaseItem(GoAddFree);
                }
            }
        }


        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            Engine.Game.Exit();
        }
    }
}
