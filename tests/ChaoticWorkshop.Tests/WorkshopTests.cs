/*
 * Drives the Workshop flow end to end. Levels published to the default profile's local workshop
 * are found through the Blueprints search and opened as workshop levels. A level saved in the
 * sandbox is shared through the Share Level button to whatever URL the CWS_UPLOAD_URL environment
 * variable holds. ShareNewLevel runs the common part of that upload and returns the worker dialog,
 * whose message each test checks. Each test starts at the main menu through the constructor and
 * quits back to it, and each upload test clears the variable in a finally block so a failed
 * assertion cannot leave it set.
 */
using System;
using System.IO;
using System.Linq;
using ChaoticWorkshop.BaseGame;
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using VerticesEngine.Community;
using VerticesEngine.Community.Dialogs;
using VerticesEngine.Profile;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using Games.Tests;
using Xunit;

namespace ChaoticWorkshop.Tests
{
    /// <summary>Main menu → Workshop, and sharing a level from the editor: the workshop is the engine's local folder.</summary>
    [Collection("game")]
    public class WorkshopTests
    {
        readonly GameRunner runner;

        public WorkshopTests(GameRunner runner)
        {
            this.runner = runner;
            // The collection's tests share one running game, so each test starts from the main
            // menu whatever the previous one left open.
            runner.BackToMainMenu();
        }

        [Fact]
        public void WorkshopSearchListsTheBlueprintsAndOpensOneToPlay()
        {
            string level = Path.Combine(AppContext.BaseDirectory, "Content/Levels/Puzzle/1/level01.sbx");
            // Both entries publish the same puzzle level file; only the second carries the mod
            // tag, which the Blueprints search is expected to leave out.
            vxPlayerProfileManager.DefaultProfile.Publish("Shared Ramp", "a shared level", "", level, new string[0]);
            vxPlayerProfileManager.DefaultProfile.Publish("Shared Mod", "", "", level, new[] { "mod" });

            runner.Top<MainMenuBaseScreen>().MenuEntries.First(e => e.Text == "Workshop").Select();
            runner.Top<WorkshopSelectScreen>().MenuEntries.First(e => e.Text == "Blueprints").Select();
            runner.Frames(20);
            runner.Top<SteamWorkshopsDialog>().InternalGUIManager.Items.OfType<vxButtonControl>().First(b => b.Text == "Search").Select();
            Assert.True(runner.RunUntil(() => runner.Top<vxWorkshopSearchResultDialog>() != null));

            // Blueprints leave out what is tagged as a mod.
            var results = runner.Top<vxWorkshopSearchResultDialog>();
            Assert.Contains(results.Items, i => i.Title == "Shared Ramp");
            Assert.DoesNotContain(results.Items, i => i.Title == "Shared Mod");
            runner.Frames(20);
            // Single asserts the results dialog has exactly one scroll panel; rows are matched by
            // prefix because a row's text only starts with the title.
            var panel = results.InternalGUIManager.Items.OfType<vxScrollPanel>().Single();
            panel.Items.First(r => r.Text.StartsWith("Shared Ramp")).Select();
            results.OKButton.Select();
            // Waits for a level scene that is both a workshop level and active, since the results
            // dialog may still be closing over it.
            Assert.True(runner.RunUntil(() => runner.Top<ChaoticBaseLevelScene>() is ChaoticBaseLevelScene l && l.IsWorkshop && l.IsActive));
            Assert.NotEmpty(runner.Top<ChaoticBaseLevelScene>().SandboxItems);
            runner.QuitToMainMenu();
        }

        /// <summary>Saves a new sandbox level, then Share → Publish with a change note (Cancel pressed while it uploads, when asked); returns the worker once it is done.</summary>
        UploadWorkerDialog ShareNewLevel(out ChaoticBaseLevelScene level, string description = "", bool cancel = false)
        {
            // Saving first gives the level the FileName that the server's upload folder and the
            // installed .sbx file are named after.
            level = runner.OpenSandbox();
            runner.SaveNew("shared");
            // The description is set after saving and before sharing, so the upload carries it;
            // the error test passes a two-line one here.
            level.Description = description;
            level.UIManager.Items.First(b => b.ToolTip == "Share Level").Select();
            var share = runner.Top<UploadBlueprintDialog>();
            Assert.Equal("Publish", share.OKButton.Text);
            // Single asserts the share dialog has exactly one textbox, the change note, which
            // later appears at the end of the workshop item's ChangeNotes.
            share.InternalGUIManager.Items.OfType<vxTextbox>().Single().Text = "first upload";
            share.OKButton.Select();
            var worker = runner.Top<UploadWorkerDialog>();
            // Cancel is pressed only once the message shows the upload in progress, so it lands
            // during the upload rather than before it starts.
            if (cancel)
            {
                Assert.True(runner.RunUntil(() => worker.Message.StartsWith("Uploading")));
                worker.OKButton.Select();
            }
            // Waits up to 1200 frames for either outcome; the caller asserts which one it got.
            Assert.True(runner.RunUntil(() => worker.Message.Contains("Online!") || worker.Message.Contains("problem"), 1200));
            return worker;
        }

        [Fact]
        public void SharedLevelIsPublishedToTheWorkshopAndSentToTheServer()
        {
            using var server = new GameServer();
            Environment.SetEnvironmentVariable("CWS_UPLOAD_URL", server.Url);
            try
            {
                var worker = ShareNewLevel(out var level);
                Assert.Contains("has been Published Online!", worker.Message);
                Assert.Contains("Workshop ID: " + level.WorkshopID, worker.Message);
                // Single asserts that exactly one workshop item carries the level's ID.
                var item = vxWorkshop.GetItems().Single(i => i.Id == level.WorkshopID);
                Assert.Equal(level.SandBoxFile.WorkshopID, item.Id);
                Assert.EndsWith("\nfirst upload", item.ChangeNotes);
                Assert.True(File.Exists(Path.Combine(item.InstallPath, level.FileName + ".sbx")));

                // The server keeps the level's details and its five files; the major revision goes up.
                var upload = Path.Combine(server.DataFolder, "uploads", "000000000000000000000", level.FileName.ToLower());
                // Names are sorted before comparing, so the order in which Directory.GetFiles
                // returns them does not matter.
                Assert.Equal(new[] { "img.png", "info.txt", "info.xml", "level.xml", "soln.png", "tumbnail.png" },
                    Directory.GetFiles(upload).Select(Path.GetFileName).OrderBy(n => n));
                // A B- revision after success contrasts with the A- that the failure test expects
                // when no upload completes.
                Assert.StartsWith("B-", level.SandBoxFile.Revision);
                worker.OKButton.Select();
                runner.Frames(20);

                // Sharing it again updates the same workshop item.
                level.UIManager.Items.First(b => b.ToolTip == "Share Level").Select();
                // Once the level has a workshop ID, the share dialog's button reads Update instead
                // of Publish.
                Assert.Equal("Update", runner.Top<UploadBlueprintDialog>().OKButton.Text);
            }
            finally
            {
                Environment.SetEnvironmentVariable("CWS_UPLOAD_URL", null);
            }
            runner.QuitToMainMenu();
        }

        [Fact]
        public void UploadWithNoServerABadDescriptionOrCancelShowsTheErrorAndKeepsTheRevision()
        {
            // This server serves the two cases that need a listener; the first case uses a free
            // loopback address with nothing listening, so the connection is refused.
            using var server = new GameServer();
            // No server; a description on two lines, which no request header can carry; Cancel pressed.
            foreach (var (url, description, cancel, error) in new[] { (GameServer.FreeLoopbackUrl(), "", false, "refused"),
                (server.Url, "two\nlines", false, "Control"), (server.Url, "", true, "Cancelled") })
            {
                Environment.SetEnvironmentVariable("CWS_UPLOAD_URL", url);
                try
                {
                    var worker = ShareNewLevel(out var level, description, cancel);
                    Assert.Contains("There was a problem uploading", worker.Message);
                    Assert.Contains(error, worker.Message);
                    // After any failure the worker's button reads OK, and the revision stays at
                    // its A- prefix.
                    Assert.Equal("OK", worker.OKButton.Text);
                    Assert.StartsWith("A-", level.SandBoxFile.Revision);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("CWS_UPLOAD_URL", null);
                }
                // Each case quits to the main menu so the next ShareNewLevel opens a fresh sandbox
                // from there.
                runner.QuitToMainMenu();
            }
        }
    }
}
