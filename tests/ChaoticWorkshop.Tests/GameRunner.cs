using System;
using System.IO;
using System.Linq;
using ChaoticWorkshop.BaseGame;
using ChaoticWorkshop.SDK;
using VerticesEngine.UI.MessageBoxs;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VerticesEngine.Input;
using VerticesEngine;
using Games.Tests;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChaoticWorkshop.Tests
{
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameRunner> { }

    /// <summary>
    /// Boots CartoonSandboxGame once through its real start, in a fresh data folder, and drives it
    /// frame by frame; the tests share it, as a player shares one running game.
    /// </summary>
    public sealed class GameRunner : IDisposable
    {
        public CartoonSandboxGame Game { get; }
        public string DataRoot { get; }

        public GameRunner()
        {
            DataRoot = Path.Combine(Path.GetTempPath(), "cw-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("VX_DATA_ROOT", DataRoot);
            // An installed mod, loaded at the start: the test mod's assembly beside its modconfig.json.
            string mod = Directory.CreateDirectory(Path.Combine(DataRoot, "Mods", "testmod")).FullName;
            File.WriteAllText(Path.Combine(mod, "modconfig.json"), "{ \"ID\": 42, \"Name\": \"Test Mod\", \"Author\": \"tests\" }");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "ChaoticWorkshop.TestMod.dll"), Path.Combine(mod, "ChaoticWorkshop.TestMod.dll"));
            Game = new CartoonSandboxGame();
            Assert.True(RunUntil(() => Top<MainMenuBaseScreen>() != null));
        }

        public void Frames(int count) => OneStep.Frames(Game, count);

        /// <summary>Runs frames until the condition holds (at most the limit), and returns whether it did.</summary>
        public bool RunUntil(Func<bool> condition, int limit = 600) => OneStep.RunUntil(Game, condition, limit);

        public T Top<T>() where T : class => vxSceneManager.GetScenes().OfType<T>().LastOrDefault();

        /// <summary>Holds the keys down for a frame through the engine's input, then lets them go.</summary>
        public void Press(params Keys[] keys)
        {
            vxInput.KeyboardInput = new KeyboardState(keys);
            Frames(1);
            vxInput.KeyboardInput = new KeyboardState();
            Frames(1);
            vxInput.KeyboardInput = null;
        }

        /// <summary>Moves the mouse to the screen point with the left button down or up, for a frame.</summary>
        public void Mouse(Vector2 at, bool down)
        {
            vxInput.MouseInput = new MouseState((int)at.X, (int)at.Y, 0, down ? ButtonState.Pressed : ButtonState.Released,
                ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
            Frames(1);
        }

        /// <summary>Presses the left button at one screen point and lets it go at another (a click when they are the same).</summary>
        public void Drag(Vector2 from, Vector2 to)
        {
            Mouse(from, false);
            Mouse(from, true);
            for (int i = 1; i <= 10; i++)
                Mouse(Vector2.Lerp(from, to, i / 10f), true);
            Frames(5);
            Mouse(to, false);
            vxInput.MouseInput = null;
        }

        public void Click(Vector2 at) => Drag(at, at);

        /// <summary>Ctrl+S on a level with no file name yet: the engine's Save As box takes the name, OK saves.</summary>
        public void SaveNew(string name)
        {
            Press(Keys.LeftControl, Keys.S);
            SaveAs(name);
        }

        /// <summary>Types the name into the open Save As box and saves with OK.</summary>
        public void SaveAs(string name)
        {
            var saveAs = Top<VerticesEngine.UI.Dialogs.vxDialogBase>();
            Assert.Equal("Save As", saveAs.Title);
            saveAs.InternalGUIManager.Items.OfType<VerticesEngine.UI.Controls.vxTextbox>().Single().Text = name;
            saveAs.OKButton.Select();
            Assert.True(RunUntil(() => Top<SaveScreen>() == null && !vxSceneManager.GetScenes().Contains(saveAs)));
        }

        /// <summary>Main menu → Sandbox: the level editor, its first-run tutorial closed.</summary>
        public ChaoticBaseLevelScene OpenSandbox()
        {
            Top<MainMenuBaseScreen>().MenuEntries.First(e => e.Text == "Sandbox").Select();
            Assert.True(RunUntil(() => Top<SandboxTutorialScreen>() != null || Top<ChaoticBaseLevelScene>() is ChaoticBaseLevelScene l && !(l is LevelStart) && l.IsActive));
            Frames(5);
            Top<SandboxTutorialScreen>()?.OnCancel(PlayerIndex.One);
            Frames(20);
            return Top<ChaoticBaseLevelScene>();
        }

        /// <summary>Quits what an earlier test left open, so each test starts at the main menu.</summary>
        public void BackToMainMenu()
        {
            if (vxSceneManager.GetScenes().Any(s => s is vxGameplaySceneBase && !(s is LevelStart)))
                QuitToMainMenu();
        }

        /// <summary>Pause → Quit → OK, back to the main menu over the intro level.</summary>
        public void QuitToMainMenu()
        {
            vxInput.KeyboardInput = null;
            vxInput.MouseInput = null;
            foreach (var box in vxSceneManager.GetScenes().OfType<vxBaseScene>().Where(s => !(s is vxGameplaySceneBase)).Reverse())
                box.ExitScreen();
            Frames(20);
            Press(Keys.Escape);
            var pause = Top<PauseScreen>();
            Assert.NotNull(pause);
            pause.MenuEntries.Last().Select();
            Top<vxMessageBox>().OKButton.Select();
            Assert.True(RunUntil(() => Top<MainMenuBaseScreen>() is MainMenuBaseScreen m && m.IsActive && !vxSceneManager.GetScenes().Any(s => s.IsExiting)));
        }

        public void Dispose()
        {
            Game.Dispose();
            try { Directory.Delete(DataRoot, true); } catch (IOException) { }
        }
    }
}
