using SpaceEscape.Entities;
using SpaceEscape.Graphics;
using SpaceEscape.UI;
using SpaceEscape.UI.Init;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
#if ANDROID
using AndroidX.Core.App;
#endif
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using VerticesEngine;
using VerticesEngine.AppDash;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Monetization.Ads;
using VerticesEngine.Monetization.Purchases;
using VerticesEngine.Particles;
using VerticesEngine.Plugins;
using VerticesEngine.Profile;
using VerticesEngine.Stats;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.UI.StartupScreen;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;

namespace SpaceEscape
{
    /// <summary>
    /// Portrait only: every config flag is enabled except the one that allows all orientations.
    /// </summary>
    [vxGameConfigurations(GameName = "Pew Zoom Boom", GameType = vxGameEnviromentType.TwoD, MainOrientation = vxOrientationType.Portrait, ConfigOptions = vxGameConfigFlags.All & ~vxGameConfigFlags.AllOrientations)]
    public class MainGame : vxGame
    {
        /// <summary>
        /// Filled in LoadContent and disposed in UnloadContent.
        /// </summary>
        public static List<Texture2D> SpaceBackgrounds;
        public static Song Track1;
        public static Texture2D CursorTexture;
        /// <summary>
        /// Read in the constructor, so it must be set before MainGame is constructed for the TV
        /// screen size to apply.
        /// </summary>
        public static bool IsTV;


        protected override string GetDashboardURL()
        {
            return "https://appdash.example";
        }

        public override string GetAppGuid() => "YOUR_APP_GUID";

        /// <summary>
        /// Stays empty, so RequestPermissions asks for nothing unless entries are added here.
        /// </summary>
        List<string> permissions = new List<string>();

        /// <summary>
        /// The ideal screen size ends as 1920x1080 on TV and 720x1280 (portrait) otherwise. The
        /// early return skips the portrait override.
        /// </summary>
        public MainGame()
        {
            vxGUITheme.FontRootPath = "fonts";
            vxLayout.IdealScreenSize = new Point(1920, 1080);
            vxTitleScreen.IsDarkStart = true;
            if (IsTV)
            {
                vxLayout.IdealScreenSize = new Point(1920, 1080);
                return;
            }

            vxLayout.IdealScreenSize = new Point(720, 1280);

        }

        protected override void Initialize()
        {
            base.Initialize();

        }

        protected override void OnGameStart()
        {
            // The background screen is passed before the menu screen so the menu is drawn on top
            // of it.
            base.OnGameStart(new MainMenuBackgroundScreen(), new MainMenuScreen());
        }

        protected override vxIAdProvider OnInitAdProvider()
        {
            // Ad settings must be set before the base provider is created.
            vxAdManager.InitSettings(ID.AdAppId, false);
            return base.OnInitAdProvider();
        }

        public override bool IsPermissionsRequestRequired() => false;

        public override vxMessageBox OnShowPermissionRequestMessage()
            => vxMessageBox.Show("Permissions", $"{Name} Requires permissions to award achievements and leaderboard standings.", vxEnumButtonTypes.OK);

        public override void RequestPermissions()
        {
#if ANDROID
            ActivityCompat.RequestPermissions(Activity, permissions.ToArray(), 0);
#endif
        }

        protected override vxIContentPack GetMainGameContentPack() => new BaseContentPack();

        /// <summary>
        /// The unlock criteria must be registered by Init before Load runs. Load calls InitScore,
        /// which checks each ship against those criteria. Each yield returns control for one frame
        /// between the steps.
        /// </summary>
        protected override IEnumerator OnLoadPlayerProfile()
        {
            PlayerGameProgress.Init();
            yield return null;
            PlayerGameProgress.Load();
            yield return null;
        }

        protected override vxInitializationScreen OnShowInitScreen()
        {
            vxNotificationManager.Configs.IsOnBottom = false;
            return new UI.Init.SpaceEscapeInitScreen();
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            CursorTexture = Content.Load<Texture2D>("txtrs/cursor");

            SpaceBackgrounds = new List<Texture2D>();

            // Loads space1 through space5. The upper bound is exclusive.
            for (int i = 1; i < 6; i++)
            {
                SpaceBackgrounds.Add(Content.Load<Texture2D>($"txtrs/space{i}"));
            }

            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.SndFxMissileWoosh, "snds/msls/sndfx");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.Sonar, "snds/msls/mines");

            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.SndFxExp1, "snds/exps/sndfx1");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.SndFxExp2, "snds/exps/sndfx2");

            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.PewPew1, "snds/lasers/pewpew1");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.Shield1, "snds/lasers/shield1");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.Shield2, "snds/lasers/shield2");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.Shield3, "snds/lasers/shield3");

            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.ShipDeploy, "snds/entities/deploy");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.ShipShields, "snds/entities/shields");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.Coin, "snds/entities/coin");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.Hyperdrive, "snds/entities/speedup");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.ShipLoop, "snds/entities/jet");

            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.BeamCannonFire, "snds/beam/beam_cannon_fire");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.BeamCannonCharge, "snds/beam/beam_rev");

            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.ShipFail1, "snds/ship_fail/ship_fail_1");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.ShipFail2, "snds/ship_fail/ship_fail_2");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.ShipFail3, "snds/ship_fail/ship_fail_3");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.ShipFail4, "snds/ship_fail/ship_fail_4");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.ShipFail5, "snds/ship_fail/ship_fail_5");
            vxAudioManager.LoadSoundEffect(Content, SoundEffectKey.ShipFail6, "snds/ship_fail/ship_fail_6");

            Track1 = Content.Load<Song>("music/track1");

            // Inserted at index 0 so the background pass runs before every other rendering pass.
            vxRenderPipeline.Instance.RenderingPasses.Insert(0, new BackgroundPostProcess(vxRenderPipeline.Instance));

            // Every achievement first gets a placeholder entry, because AddAchievement only
            // replaces keys that already exist. Enum values not listed below keep the placeholder.
            foreach (Achievments a in Enum.GetValues(typeof(Achievments)))
            {
                vxPlatform.Player.Achievements.Add(a, new vxAchievement("xxxx"));
            }

            AddAchievement(Achievments.Destroy7Mines,      new vxPlatformString("CgkIhvuekeEIEAIQCg", "grp.missiles.100"));
            AddAchievement(Achievments.Destroy5Satellites, new vxPlatformString("CgkIhvuekeEIEAIQBA", "grp.missiles.150"));
            AddAchievement(Achievments.Destroy25Fighters,  new vxPlatformString("CgkIhvuekeEIEAIQBQ", "grp.missiles.200"));
            AddAchievement(Achievments.Destroy5OrbitalGuns, new vxPlatformString("CgkIhvuekeEIEAIQBg", "grp.destroy.orbitalgun"));
            AddAchievement(Achievments.DestroyIonCannon,   new vxPlatformString("CgkIhvuekeEIEAIQBw", "grp.destroy.ioncannon"));
            AddAchievement(Achievments.Survived250Missiles, new vxPlatformString("CgkIhvuekeEIEAIQCA", "grp.missiles.250"));
            AddAchievement(Achievments.Survived3Minutes,   new vxPlatformString("CgkIhvuekeEIEAIQAQ", "grp.survive.threemin"));
            AddAchievement(Achievments.Survived5Minutes,   new vxPlatformString("CgkIhvuekeEIEAIQCQ", "grp.survive.fivemin"));
            AddAchievement(Achievments.Survived10Minutes,  new vxPlatformString("CgkIhvuekeEIEAIQCw", "grp.survive.tenmin"));
            AddAchievement(Achievments.ReachedSpace10Times, new vxPlatformString("CgkIhvuekeEIEAIQAw", "grp.missiles.50"));

        }

        protected override void OnLoadUIAssets()
        {
            base.OnLoadUIAssets();

            SpriteSheets.LoadSpriteSheetForUI(vxEngine.Instance.Game.Content, "spritesheets");

            vxGUITheme.SpriteSheet = Content.Load<Texture2D>("spritesheets/UI_sheet");
            vxGUITheme.SpriteSheetLoc.BlankLoc = SpriteSheets.GetSpriteInfo(UIKeys.blank).Bounds;
            vxGUITheme.SpriteSheetLoc.ArrowBtnFwd = SpriteSheets.GetSpriteInfo(UIKeys.ArrowRight).Bounds;
            vxGUITheme.SpriteSheetLoc.ArrowBtnBack = SpriteSheets.GetSpriteInfo(UIKeys.ArrowLeft).Bounds;

            vxGUITheme.ArtProviderForButtons = new UI.ButtonArtProvider();
            vxGUITheme.ArtProviderForMenuScreen = new UI.MenuArtProvider();
            vxGUITheme.ArtProviderForMenuScreenItems = new UI.MenuItemArtProvider();
            vxGUITheme.ArtProviderForMessageBoxes = new UI.MsgBoxArtProvider();
            vxGUITheme.ArtProviderForDialogs = new UI.DialogArtProvider();
            vxGUITheme.ArtProviderForScrollBars = new UI.ArtProvider.ScrollBarArtProvider();
            vxGUITheme.LoadingScreenRenderer = new LoadingScreenRenderer();
        }

        protected override void LoadLocalisedContent(string regionKey)
        {
            base.LoadLocalisedContent(regionKey);
            vxGUITheme.Fonts = new vxFontPack("fonts", regionKey);

            vxInternalAssets.Fonts.ViewerFont = Content.Load<SpriteFont>($"fonts/{regionKey}/font_{regionKey}_viewer");
        }

        protected override void UnloadContent()
        {
            // Only the background textures are disposed by hand here; everything else is left to
            // the base unload.
            foreach (Texture2D item in SpaceBackgrounds)
            {
                item.Dispose();
            }
            base.UnloadContent();
        }

        /// <summary>
        /// Ignores achievements that have no entry yet, so it must run after the placeholder loop
        /// in LoadContent.
        /// </summary>
        void AddAchievement(Achievments achievments, vxPlatformString platformString)
        {
            if (vxPlatform.Player.Achievements.ContainsKey(achievments))
                vxPlatform.Player.Achievements[achievments] = new vxAchievement(platformString.Value);
        }

        protected override void InitInAppProducts()
        {
            // The product id must equal ID.IAP_REMOVE_ADS, or the purchase handler will never hide
            // the banner.
            vxInAppProductManager.Instance.AddProduct(InAppProductTypes.GoAddFree,
                new vxInAppProduct(type: vxInAppProductType.NonConsumeable,
                    name: "Remove Ads",
                    productId: new vxPlatformString("", "pzb_single_remove_ads")));
            vxInAppProductManager.Instance.OnPurchased += Instance_OnPurchased;
            // Restored purchases share the purchase handler, so reinstalling with a prior purchase
            // also hides the banner.
            vxInAppProductManager.Instance.OnPurchaseRestored += Instance_OnPurchased;
            vxInAppProductManager.Instance.OnPurchaseError += Instance_OnPurchaseError;
        }

        private void Instance_OnPurchased(object sender, vxInAppPurchaseEventArgs e)
        {
            vxNotificationManager.Show(e.Product.Name + " " + e.Message, Color.CornflowerBlue, null);
            vxConsole.WriteLine(e.Product.Name);
            vxConsole.WriteLine(e.Product.Id);

            // The banner is only hidden when not on TV.
            if (e.Product.Id == ID.IAP_REMOVE_ADS && !IsTV)
            {
                vxAdManager.BannerAd.Hide();
            }
        }

        private void Instance_OnPurchaseError(object sender, vxInAppPurchaseEventArgs e)
        {
            vxNotificationManager.Show(e.Message, Color.Red, null);
        }

        protected override void Update(GameTime gameTime)
        {
            // Set every frame: the cursor shows only on TV, where there is no touch input.
            vxInput.IsCursorVisible = IsTV;

            base.Update(gameTime);
        }

        protected override vxIPlayerProfile InitPlayerPlatformProfile()
        {

            // The analytics client is initialised before the base player profile is created.
            AppDashManager.Instance.InitClient(vxEngine.Instance.Game.GetAppGuid(), "pzb", "YOUR_APPDASH_KEY");
            vxAnalytics.Init();


            return base.InitPlayerPlatformProfile();
        }

        /// <summary>
        /// Builds a digit string from the game name. Each character adds 256 + (previous char code,
        /// or 0 for the first) - (its own code). For example, "Ab" gives 256+0-65=191 and
        /// 256+65-98=223, so the result is "191223".
        /// </summary>
        protected override string GetEngineLicense()
        {
            string p = this.Name;
            string s = "";
            int l = 0;
            foreach (char c in p)
            {

                // Adding 256 keeps the value positive for any pair of char codes below 256.
                int v = 256 + l - c;
                l = c;
                string d = v.ToString();
                s += d;
            }
            return s;
        }
    }
}
