/*
 * Checks mods end to end. The mod GameRunner installs must appear as a pack and in the sandbox
 * toolbox. A mod under development must be listed for upload and then published. The publish step
 * saves a config into a dev folder, walks Workshop to Mods to Upload Mod and confirms the upload
 * dialog, then reads the id back from the saved config to find the workshop item and the opened
 * page.
 */
using System.IO;
using System.Linq;
using ChaoticWorkshop.BaseGame;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.UI.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using VerticesEngine.Community;
using VerticesEngine.Plugins;
using VerticesEngine.Profile;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.MessageBoxs;
using Xunit;

namespace ChaoticWorkshop.Tests
{
    /// <summary>Mods: the installed test mod (see GameRunner) and a mod in development published from its folder.</summary>
    [Collection("game")]
    public class ModTests
    {
        readonly GameRunner runner;

        public ModTests(GameRunner runner)
        {
            this.runner = runner;
            runner.BackToMainMenu();
        }

        [Fact]
        public void InstalledModsLoadIntoTheToolboxAndDevModsArePublished()
        {
            // The mod's pack takes its key from its modconfig.json; its item is in the toolbox.
            Assert.Equal("Test Mod", vxPluginManager.ModPacks["42"].Name);
            var level = runner.OpenSandbox();
            var panel = level.UIManager.Items.OfType<ItemSandboxSheet>().Single().ItemPanel;
            // Its item must be among the sandbox toolbox buttons.
            Assert.Contains(panel.Items.OfType<ItemSandboxButton>(), b => b.ItemType == "TestMod_Ball");
            runner.QuitToMainMenu();

            // Workshop → Mods lists it; Upload Mod lists the mods under development.
            string dev = Path.Combine(runner.DataRoot, "Mods", "dev", "rocketmod");
            Directory.CreateDirectory(dev);
            // A dev mod is a folder with a saved config; Load(dev) later reads it back from the
            // same folder.
            new vxModConfig { Name = "Rocket Mod", Description = "more rockets", Author = "tests", Path = dev }.Save();
            runner.Top<MainMenuBaseScreen>().MenuEntries.First(e => e.Text == "Workshop").Select();
            runner.Top<WorkshopSelectScreen>().MenuEntries.First(e => e.Text == "Mods").Select();
            runner.Frames(5);
            var mods = runner.Top<vxModManagerDialog>();
            // Only the installed mod is listed here, not the dev mod.
            Assert.Equal(new[] { "Test Mod" }, mods.Mods.Select(m => m.Name));
            mods.InternalGUIManager.Items.OfType<vxButtonControl>().First(b => b.Text == "Upload Mod").Select();
            runner.Frames(5);
            var files = runner.Top<ModDevFileDialog>();
            files.ScrollPanel.Items.Single(i => i.Text == "Rocket Mod").Select();
            files.OKButton.Select();
            runner.Frames(5);

            // Publish: the mod goes to the workshop tagged as a mod, and its config keeps the id.
            var upload = runner.Top<vxDialogBase>();
            // The dialog is matched by its runtime type name.
            Assert.Equal("ModDevUploadDialog", upload.GetType().Name);
            upload.OKButton.Select();
            var worker = runner.Top<vxMessageBox>();
            // The same message box is polled until its message reports the publish.
            Assert.True(runner.RunUntil(() => worker.Message.Contains("has been Published")));
            // Publishing writes the workshop id back into the dev folder's config, so reloading it
            // yields the id to look up.
            long id = vxModConfig.Load(dev).ID;
            var item = vxWorkshop.GetItems().Single(i => i.Id == (ulong)id);
            Assert.Contains("mod", item.Tags);
            Assert.True(File.Exists(Path.Combine(item.InstallPath, "modconfig.json")));
            // Publishing also opens the item's page, whose address ends with its id.
            Assert.EndsWith("id=" + id, ((vxPlayerProfile)vxPlatform.Player).OpenedURLs.Last());

            runner.Press(Keys.Escape);
            mods.OKButton.Select();
            runner.Top<WorkshopSelectScreen>().OnCancel(PlayerIndex.One);
            // After Escape, the mods dialog and the workshop menu are closed; waiting for an
            // active main menu with nothing exiting leaves the next test a clean start.
            Assert.True(runner.RunUntil(() => runner.Top<MainMenuBaseScreen>() is MainMenuBaseScreen m && m.IsActive && !vxSceneManager.GetScenes().Any(s => s.IsExiting)));
        }
    }
}
