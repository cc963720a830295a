// Stand-in for the VerticesEngine game engine: the title, init, loading and settings screens.
using System;
using System.Collections;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;

namespace VerticesEngine.UI
{
    /// <summary>
    /// The title: a scene that hands over to the game's start screens (its main menu) as soon as
    /// it is shown; games load it to go back to the main menu.
    /// </summary>
    public class vxTitleScreen : vxBaseScene
    {
        /// <summary>Starts on a black screen rather than the engine's title.</summary>
        public static bool IsDarkStart { get; set; }

        /// <summary>Which of the title's pages the game asked for (the stand-in's title has one: the game's start screens).</summary>
        public int PageIndex { get; }

        public vxTitleScreen(int pageIndex)
        {
            PageIndex = pageIndex;
            TransitionOnTime = TimeSpan.Zero;
            TransitionOffTime = TimeSpan.Zero;
        }

        protected override void OnFirstUpdate()
        {
            ExitScreen();
            vxEngine.Instance.Game.ShowMainMenu();
        }
    }
}

namespace VerticesEngine.UI.StartupScreen
{
    /// <summary>
    /// The first screen: it walks the game's start steps, one a frame, showing the active one,
    /// and leaves once they are done.
    /// </summary>
    public class vxInitializationScreen : vxBaseScene
    {
        protected vxInitStep activeStep;
        protected bool IsDotAnimEnabled = true;
        internal IEnumerator Steps { get; set; }
        public bool IsDone { get; private set; }

        public vxInitializationScreen()
        {
            TransitionOnTime = TimeSpan.Zero;
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void Update()
        {
            base.Update();
            if (IsDone || IsExiting || Steps == null)
                return;
            if (Steps.MoveNext())
            {
                if (Steps.Current is vxInitStep step)
                {
                    activeStep = step;
                    vxConsole.WriteLine("Start: " + step.Status);
                }
            }
            else
            {
                IsDone = true;
                ExitScreen();
            }
        }

        public override void Draw()
        {
            vxGraphics.GraphicsDevice.Clear(Color.Black);
            if (activeStep == null)
                return;
            vxGraphics.SpriteBatch.Begin();
            var font = vxGUITheme.Fonts.Size16;
            var size = font.MeasureString(activeStep.Status);
            vxGraphics.SpriteBatch.DrawString(font, activeStep.Status, new Vector2(vxScreen.Width, vxScreen.Height) / 2 - size / 2, Color.White * TransitionAlpha);
            vxGraphics.SpriteBatch.End();
        }
    }
}

namespace VerticesEngine.Screens.Async
{
    /// <summary>Draws a loading screen.</summary>
    public class vxLoadingScreenRenderer
    {
        public vxSpriteBatch SpriteBatch => vxGraphics.SpriteBatch;
        public Texture2D DefaultTexture => vxInternalAssets.Textures.Blank;

        public virtual void Draw(vxLoadingScreen screen)
        {
            SpriteBatch.Begin();
            SpriteBatch.Draw(DefaultTexture, vxGraphics.FinalViewport.Bounds, Color.Black * screen.TransitionAlpha);
            SpriteBatch.End();
        }
    }

    /// <summary>
    /// Exits every scene, waits until they have left, then adds the new scenes (or runs the
    /// action that adds them) and leaves.
    /// </summary>
    public class vxLoadingScreen : vxBaseScene
    {
        readonly Action load;
        bool isLoaded;
        public float LoadedPercentage { get; private set; }

        vxLoadingScreen(Action load)
        {
            this.load = load;
            TransitionOnTime = TimeSpan.FromSeconds(0.25);
            TransitionOffTime = TimeSpan.FromSeconds(0.25);
        }

        public static void Load(params vxBaseScene[] scenes) => Load(() =>
        {
            foreach (var scene in scenes)
                vxSceneManager.AddScene(scene);
        });

        /// <summary>The older form: the scenes are loaded for the player (the stand-in's loading is the same quick or slow).</summary>
        public static void Load(vxEngine engine, bool loadingIsSlow, PlayerIndex? controllingPlayer, params vxBaseScene[] scenes) => Load(() =>
        {
            foreach (var scene in scenes)
                vxSceneManager.AddScene(scene, controllingPlayer);
        });

        public static void Load(Action load)
        {
            foreach (var scene in vxSceneManager.GetScenes())
                scene.ExitScreen();
            vxSceneManager.AddScene(new vxLoadingScreen(load));
        }

        public override void Update()
        {
            base.Update();
            if (isLoaded || vxSceneManager.GetScenes().Any(s => s != this))
                return;
            isLoaded = true;
            load();
            LoadedPercentage = 1;
            ExitScreen();
        }

        public override void Draw() => vxGUITheme.LoadingScreenRenderer.Draw(this);
    }
}

namespace VerticesEngine.UI.Menus
{
    /// <summary>The engine's settings: music and sound volume, and full screen (saved when changed), and the game's credits.</summary>
    public class vxSettingsMenuScreen : vxMenuBaseScreen
    {
        vxMenuEntry musicEntry, soundEntry, fullScreenEntry;

        public vxSettingsMenuScreen() : base("Settings") { }

        public override void LoadContent()
        {
            base.LoadContent();
            musicEntry = new vxMenuEntry(this, "");
            soundEntry = new vxMenuEntry(this, "");
            fullScreenEntry = new vxMenuEntry(this, "");
            var credits = new vxMenuEntry(this, "Credits");
            var back = new vxMenuEntry(this, "Back");
            musicEntry.Selected += (s, e) => { vxSettings.MusicVolume = NextVolume(vxSettings.MusicVolume); Microsoft.Xna.Framework.Media.MediaPlayer.Volume = vxSettings.MusicVolume; Apply(); };
            soundEntry.Selected += (s, e) => { vxSettings.SoundEffectVolume = NextVolume(vxSettings.SoundEffectVolume); Apply(); };
            fullScreenEntry.Selected += (s, e) =>
            {
                vxSettings.IsFullScreen = !vxSettings.IsFullScreen;
                var graphics = vxEngine.Instance.Game.GraphicsDeviceManager;
                graphics.IsFullScreen = vxSettings.IsFullScreen;
                graphics.ApplyChanges();
                Apply();
            };
            credits.Selected += (s, e) => vxEngine.Instance.Game.OnShowCreditsPage();
            back.Selected += OnCancel;
            MenuEntries.Add(musicEntry);
            MenuEntries.Add(soundEntry);
            MenuEntries.Add(fullScreenEntry);
            // The game adds its own entries before Credits and Back.
            vxEngine.Instance.Game.AddSettingsScreens(this);
            MenuEntries.Add(credits);
            MenuEntries.Add(back);
            SetTexts();
        }

        static float NextVolume(float volume) => volume >= 0.99f ? 0 : (float)Math.Round(volume + 0.25f, 2);

        void Apply()
        {
            vxSettings.Save();
            SetTexts();
        }

        void SetTexts()
        {
            musicEntry.Text = vxLocalizer.GetText("Music Volume") + ": " + (int)(vxSettings.MusicVolume * 100) + "%";
            soundEntry.Text = vxLocalizer.GetText("Sound Volume") + ": " + (int)(vxSettings.SoundEffectVolume * 100) + "%";
            fullScreenEntry.Text = vxLocalizer.GetText("Full Screen") + ": " + (vxSettings.IsFullScreen ? "On" : "Off");
        }
    }
}
