// Stand-in for the VerticesEngine game engine: the game base class and its start sequence.
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using VerticesEngine.Audio;
using VerticesEngine.ContentManagement;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Monetization.Ads;
using VerticesEngine.Monetization.Purchases;
using VerticesEngine.Plugins;
using VerticesEngine.Profile;
using VerticesEngine.UI;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.UI.StartupScreen;

namespace VerticesEngine
{
    /// <summary>
    /// Base class of a game. The start runs in this order: graphics and content manager, the
    /// platform profile, in-app products, GUI theme and UI assets, localised content, the init
    /// screen, which then loads the main content pack (and registers its types), sets up ads and
    /// loads the player profile, and finally OnGameStart.
    /// </summary>
    public abstract partial class vxGame : Game
    {
        public GraphicsDeviceManager GraphicsDeviceManager { get; }
        public vxGameConfigurations Config { get; }
        public vxEngine Engine { get; }
        public string Name => Config.GameName;
        public string Version => (GetType().Assembly.GetName().Version ?? new Version(1, 0)).ToString();
        public object MainContentPack { get; private set; }
        public bool IsGameStarted { get; private set; }

        protected vxGame()
        {
            Config = GetType().GetCustomAttribute<vxGameConfigurations>(true) ?? new vxGameConfigurations();
            // The games name their shipped files (levels, configs) relative to their own folder.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Engine = new vxEngine(this);
            GraphicsDeviceManager = new GraphicsDeviceManager(this);
            GraphicsDeviceManager.PreparingDeviceSettings += (s, e) =>
                e.GraphicsDeviceInformation.PresentationParameters.RenderTargetUsage = Microsoft.Xna.Framework.Graphics.RenderTargetUsage.PreserveContents;
            Content = new vxContentManager(Services, "Content");
            IsMouseVisible = true;
            Window.Title = Name;
        }

        public virtual string GetAppGuid() => Name;
        protected virtual string GetDashboardURL() => "";
        protected virtual string GetEngineLicense() => "";

        protected override void Initialize()
        {
            vxLayout.ApplyIdealSize(GraphicsDeviceManager);
            base.Initialize();
        }

        protected override void LoadContent()
        {
            vxGraphics.Init(GraphicsDevice);
            vxInternalAssets.Load(GraphicsDevice);
            vxSettings.Load();
            vxRenderPipeline.Instance = new vxRenderer();
            vxPlatform.Player = InitPlayerPlatformProfile();
            InitInAppProducts();
            OnLoadUIAssets();
            LoadGUITheme();
            vxLocalizer.Load(CreateDefaultLangaugePack());
            // The language's texts that ship with the game (Content/local/<language>.json), where there are any.
            if (File.Exists(Path.Combine(AppContext.BaseDirectory, Content.RootDirectory, "local", vxSettings.Language + ".json")))
                foreach (var text in ((vxContentManager)Content).LoadJson<Dictionary<string, string>>("local/" + vxSettings.Language))
                    vxLocalizer.Language.Add(text.Key, text.Value);
            LoadLocalisedContent(vxSettings.Language);
            var init = OnShowInitScreen() ?? new vxInitializationScreen();
            init.Steps = StartSteps();
            vxSceneManager.AddScene(init);
        }

        /// <summary>The steps the init screen walks through, one yield a frame.</summary>
        IEnumerator StartSteps()
        {
            yield return new vxInitStep("Loading Content");
            LoadGlobalContent();
            MainContentPack = GetMainGameContentPack();
            if (MainContentPack is vxIContentPack contentPack)
            {
                contentPack.Initialise();
                var load = contentPack.LoadContent();
                while (load != null && load.MoveNext())
                    yield return null;
            }
            else if (MainContentPack is vxIPlugin plugin)
            {
                plugin.LoadContent();
                vxPluginManager.Add(plugin);
            }
            if (MainContentPack != null)
                vxTypeRegistry.Register(MainContentPack.GetType().Assembly, MainContentPack);
            if (Config.ConfigOptions.HasFlag(vxGameConfigFlags.EnableMods))
                vxPluginManager.LoadMods();
            vxAudioManager.Music.PlayCurrentSong();
            yield return new vxInitStep("Initialising Ads");
            vxAdManager.Provider = OnInitAdProvider();
            OnAdManagerInit();
            InitOverlays();
            if (IsPermissionsRequestRequired())
            {
                OnShowPermissionRequestMessage();
                RequestPermissions();
            }
            yield return new vxInitStep("Loading Profile");
            LoadPlayerProfile();
            var profile = OnLoadPlayerProfile();
            while (profile != null && profile.MoveNext())
                yield return null;
            yield return new vxInitStep("Starting");
            IsGameStarted = true;
            if (vxSettings.LastVersion != Version)
            {
                if (vxSettings.LastVersion != "")
                    OnShowUpdateInfoScreen();
                vxSettings.LastVersion = Version;
                vxSettings.Save();
            }
            OnGameStart();
        }

        protected virtual vxIPlayerProfile InitPlayerPlatformProfile() => new vxPlayerProfile();
        protected virtual void InitInAppProducts() { }
        protected virtual void OnLoadUIAssets() { }
        protected virtual void LoadLocalisedContent(string regionKey) { }
        protected virtual vxInitializationScreen OnShowInitScreen() => new vxInitializationScreen();
        /// <summary>The game's main content pack: a vxIContentPack (loaded as a coroutine) or a vxIPlugin.</summary>
        protected virtual object GetMainGameContentPack() => null;
        protected virtual vxIAdProvider OnInitAdProvider() => new vxAdProvider();
        public virtual bool IsPermissionsRequestRequired() => false;
        public virtual vxMessageBox OnShowPermissionRequestMessage() => null;
        public virtual void RequestPermissions() { }
        protected virtual IEnumerator OnLoadPlayerProfile() { yield break; }

        /// <summary>Shows the game's first screens; the override passes them to the overload.</summary>
        protected virtual void OnGameStart() { }

        protected void OnGameStart(params vxBaseScene[] scenes)
        {
            foreach (var scene in scenes)
                vxSceneManager.AddScene(scene);
        }

        /// <summary>Shows the first screens again, as after the start.</summary>
        internal void ShowMainMenu() => OnGameStart();

        protected override void Update(GameTime gameTime)
        {
            vxTime.Update(gameTime);
            vxInput.Update(IsActive);
            Diagnostics.vxDebug.Console.Update();
            vxSceneManager.Update();
            vxNotificationManager.Update();
            Monetization.Ads.vxAdManager.Update();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            vxGraphics.BeginFrame();
            vxSceneManager.Draw();
            vxNotificationManager.Draw();
            Diagnostics.vxDebug.Console.Draw();
            vxInput.DrawCursor();
            vxGraphics.EndFrame();
            base.Draw(gameTime);
        }

        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            vxSettings.Save();
            base.OnExiting(sender, args);
        }
    }

    /// <summary>A step of the start sequence shown by the init screen.</summary>
    public class vxInitStep
    {
        public string Status { get; }
        public vxInitStep(string status) { Status = status; }
    }
}
