/*
 * Checks the SpaceEscape game against a running GameServer reached through AppDashManager: cloud
 * config flags and their cache, leaderboard scores, analytics events, the leaderboard screens and
 * the end-of-run dialog. The runner returns to the main menu in Dispose, after each test. Tests
 * that simulate an outage set APPDASH_URL to an unused loopback port and call InitClient so the
 * client takes up the new address, then in finally restore runner.Server.Url and call InitClient
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Newtonsoft.Json;
using SpaceEscape.UI;
using VerticesEngine;
using VerticesEngine.Monetization.Ads;
using VerticesEngine.UI.Controls;
using VerticesEngine.AppDash;
using VerticesEngine.Profile;
using Games.Tests;
using Xunit;

namespace SpaceEscape.Tests
{
    [Collection("game")]
    public sealed class GameServicesTests : IDisposable
    {
        readonly GameRunner runner;

        public GameServicesTests(GameRunner runner) => this.runner = runner;

        public void Dispose() => runner.BackToMainMenu();

        /// <summary>
        /// True only when both ship flags exist in the cloud config and are set; a missing key
        /// counts as off.
        /// </summary>
        static bool ShipFlagsOn() =>
            AppDashManager.CloudConfig.TryGetConfig(ConficKeys.isShipEnabled_Spiker, out bool spiker) && spiker &&
            AppDashManager.CloudConfig.TryGetConfig(ConficKeys.isShipEnabled_Lifter, out bool lifter) && lifter;

        [Fact]
        public void CloudConfigComesFromTheServerAndFromTheCacheWhenItIsDown()
        {
            string cacheFile = Path.Combine(runner.DataRoot, "Cache", "cloudconfig.json");
            // Waits until the startup refresh has both set the flags and written the cache file.
            Assert.True(runner.RunUntil(() => ShipFlagsOn() && File.Exists(cacheFile)));
            Assert.Contains("isShipEnabled_Lifter", File.ReadAllText(cacheFile));

            // The server goes away: the next refresh takes the flags from the cache.
            AppDashManager.CloudConfig.entries.Clear();
            Environment.SetEnvironmentVariable("APPDASH_URL", GameServer.FreeLoopbackUrl());
            AppDashManager.Instance.InitClient(runner.Game.GetAppGuid(), "pzb", "YOUR_APPDASH_KEY");
            try
            {
                AppDashManager.Instance.RefreshCloudConfig();
                Assert.True(ShipFlagsOn());
            }
            finally
            {
                Environment.SetEnvironmentVariable("APPDASH_URL", runner.Server.Url);
                AppDashManager.Instance.InitClient(runner.Game.GetAppGuid(), "pzb", "YOUR_APPDASH_KEY");
            }
        }

        [Fact]
        public void LeaderboardKeepsEachPlayersBestAndAnswersTheEarlierOne()
        {
            // A second player's higher score is posted straight to the server's HTTP API before
            // the game submits its own.
            var other = new LeaderboardEntry { appId = runner.Game.GetAppGuid(), leaderboard = "highest_altitude", gameMode = "towerescape", id = "other", name = "Other", score = 500 };
            using (var http = new HttpClient())
                http.Send(new HttpRequestMessage(HttpMethod.Post, runner.Server.Url + "leaderboard/update")
                    { Content = new StringContent(JsonConvert.SerializeObject(other), Encoding.UTF8, "application/json") }).EnsureSuccessStatusCode();

            LeaderboardResponse? best = null, lower = null;
            List<LeaderboardEntry> board = null;
            // 300 is this player's first score, so the answer marks a new best and carries msg 0.
            AppDashManager.Instance.AddNewLeaderboardStat("highest_altitude", "towerescape", 300, response => best = response);
            Assert.True(runner.RunUntil(() => best != null));
            // 200 is below the stored 300, so it is no new best and the answer carries 300, the
            // score already kept.
            AppDashManager.Instance.AddNewLeaderboardStat("highest_altitude", "towerescape", 200, response => lower = response);
            Assert.True(runner.RunUntil(() => lower != null));
            AppDashManager.Instance.GetLeaderboard("highest_altitude", "towerescape", entries => board = entries);
            Assert.True(runner.RunUntil(() => board != null));

            Assert.True(best.Value.IsNewHightScore);
            Assert.Equal("0", best.Value.msg);
            Assert.False(lower.Value.IsNewHightScore);
            Assert.Equal("300", lower.Value.msg);
            // The board lists the highest score first and holds only this player's 300, not the
            // later 200.
            Assert.Equal(new[] { ("other", 500L), (vxPlatform.Player.Id, 300L) }, board.Select(e => (e.id, e.score)));
        }

        [Fact]
        public void LoggedEventReachesTheServer()
        {
            AppDashManager.Instance.LogEvent("level_count", new { platform = "itchio", count = "1" });
            // The server logs pzb/, the event name and the object as compact JSON with properties
            // in declared order, which is the exact text searched for.
            Assert.True(runner.RunUntil(() => runner.Server.Logged("pzb/level_count {\"platform\":\"itchio\",\"count\":\"1\"}")));
        }
    
        /// <summary>
        /// Opens ship select through the first main-menu entry and the first play choice, reads the
        /// ships its slider offers in order, then backs out with Escape twice, waiting at each step
        /// for the screen to become active.
        /// </summary>
        List<ShipsKeys> ShipSelectShips()
        {
            runner.Top<MainMenuScreen>().MenuEntries[0].Select();
            Assert.True(runner.RunUntil(() => runner.Top<GamePlayChoiceScreen>()?.IsActive == true));
            runner.Top<GamePlayChoiceScreen>().MenuEntries[0].Select();
            Assert.True(runner.RunUntil(() => runner.Top<ShipSelectSliderUIScreen>()?.IsActive == true));
            var ships = runner.Top<ShipSelectSliderUIScreen>().UIManager.Items.OfType<ShipSelectSliderUIItem>().Select(i => i.ShipsKeys).ToList();
            runner.Press(Keys.Escape);
            Assert.True(runner.RunUntil(() => runner.Top<GamePlayChoiceScreen>()?.IsActive == true));
            runner.Press(Keys.Escape);
            Assert.True(runner.RunUntil(() => runner.Top<MainMenuScreen>()?.IsActive == true));
            return ships;
        }

        [Fact]
        public void TheCloudFlagsDecideWhetherSpikerAndLifterAreOffered()
        {
            Assert.True(runner.RunUntil(ShipFlagsOn));
            // Skip(7) takes the ships after the first seven, which must be exactly Spiker then
            // Lifter while both flags are on.
            Assert.Equal(new[] { ShipsKeys.Spiker, ShipsKeys.Lifter }, ShipSelectShips().Skip(7));

            // With the server down, the cached flags decide: here the cache turns the Lifter off.
            string cacheFile = Path.Combine(runner.DataRoot, "Cache", "cloudconfig.json");
            // Every quoted true in the cached JSON becomes false, in either capitalisation.
            File.WriteAllText(cacheFile, File.ReadAllText(cacheFile).Replace("\"True\"", "\"False\"").Replace("\"true\"", "\"false\""));
            Environment.SetEnvironmentVariable("APPDASH_URL", GameServer.FreeLoopbackUrl());
            AppDashManager.Instance.InitClient(runner.Game.GetAppGuid(), "pzb", "YOUR_APPDASH_KEY");
            try
            {
                // No server answers, so the edited cache supplies the flags.
                AppDashManager.Instance.RefreshCloudConfig();
                Assert.DoesNotContain(ShipsKeys.Lifter, ShipSelectShips());
            }
            finally
            {
                Environment.SetEnvironmentVariable("APPDASH_URL", runner.Server.Url);
                AppDashManager.Instance.InitClient(runner.Game.GetAppGuid(), "pzb", "YOUR_APPDASH_KEY");
                // The flags are fetched again from the restored server and the test waits for both
                // to be on, so later tests see the server's values.
                AppDashManager.Instance.RefreshCloudConfig();
                Assert.True(runner.RunUntil(ShipFlagsOn));
            }
        }

        [Fact]
        public void LeaderboardsListTheServersEntriesForEachModeOrSayTheServerIsDown()
        {
            using var http = new HttpClient();
            string[] modes = { "missilerace", "dogfight", "insane" };
            // For each mode a rival score of 1000 plus the mode index is posted, then the game's
            // list is compared in count with what the server returns for that mode.
            for (int mode = 0; mode < 3; mode++)
            {
                var other = new LeaderboardEntry { appId = runner.Game.GetAppGuid(), leaderboard = ID.GlobalLeaderboardAltitude, gameMode = modes[mode], id = "rival" + mode, name = "Rival", score = 1000 + mode };
                http.Send(new HttpRequestMessage(HttpMethod.Post, runner.Server.Url + "leaderboard/update")
                    { Content = new StringContent(JsonConvert.SerializeObject(other), Encoding.UTF8, "application/json") }).EnsureSuccessStatusCode();
                var onServer = JsonConvert.DeserializeObject<List<LeaderboardEntry>>(
                    http.GetStringAsync(runner.Server.Url + $"leaderboard/get/{runner.Game.GetAppGuid()}/{ID.GlobalLeaderboardAltitude}/{modes[mode]}").Result);

                runner.Top<MainMenuScreen>().MenuEntries[2].Select();
                Assert.True(runner.RunUntil(() => runner.Top<LeaderboardChoiceScreen>()?.IsActive == true));
                // The choice screen's entries follow the same order as modes, which the title
                // check below confirms.
                runner.Top<LeaderboardChoiceScreen>().MenuEntries[mode].Select();
                // Only the row count is compared; on failure the message shows both counts and the
                // server's entries.
                Assert.True(runner.RunUntil(() => runner.Top<LeaderboardDialog>()?.ScrollPanel.Items.Count == onServer.Count), runner.Top<LeaderboardDialog>()?.ScrollPanel.Items.Count + " vs " + onServer.Count + " " + string.Join(",", onServer.Select(e => e.gameMode + e.id)));
                // The dialog title starts with the mode name, before a dash.
                Assert.Equal(modes[mode], runner.Top<LeaderboardDialog>().Title.Split('-')[0].ToLower());
                runner.Top<LeaderboardDialog>().OKButton.Select();
                Assert.True(runner.RunUntil(() => runner.Top<LeaderboardDialog>() == null));
                runner.Top<LeaderboardChoiceScreen>().MenuEntries.Last().Select();
                Assert.True(runner.RunUntil(() => runner.Top<MainMenuScreen>()?.IsActive == true));
            }

            Environment.SetEnvironmentVariable("APPDASH_URL", GameServer.FreeLoopbackUrl());
            AppDashManager.Instance.InitClient(runner.Game.GetAppGuid(), "pzb", "YOUR_APPDASH_KEY");
            try
            {
                // Cleared so the red notification found below can only come from this failed
                // request.
                vxNotificationManager.Notifications.Clear();
                runner.Top<MainMenuScreen>().MenuEntries[2].Select();
                Assert.True(runner.RunUntil(() => runner.Top<LeaderboardChoiceScreen>()?.IsActive == true));
                runner.Top<LeaderboardChoiceScreen>().MenuEntries[0].Select();
                // The failed fetch shows a red notification, and the dialog still opens with no
                // rows.
                Assert.True(runner.RunUntil(() => vxNotificationManager.Notifications.Any(n => n.Colour == Color.Red)));
                Assert.Empty(runner.Top<LeaderboardDialog>().ScrollPanel.Items);
                runner.Top<LeaderboardDialog>().OKButton.Select();
                runner.Top<LeaderboardChoiceScreen>().MenuEntries.Last().Select();
                Assert.True(runner.RunUntil(() => runner.Top<MainMenuScreen>()?.IsActive == true));
            }
            finally
            {
                Environment.SetEnvironmentVariable("APPDASH_URL", runner.Server.Url);
                AppDashManager.Instance.InitClient(runner.Game.GetAppGuid(), "pzb", "YOUR_APPDASH_KEY");
            }
        }

        [Fact]
        public void GameOverSubmitsTheRunAndOffersUpgradeShareAndRestart()
        {
            // Checked without waiting, so the session event must already have reached the server
            // before this test runs.
            Assert.True(runner.Server.Logged("pzb/session "));
            var level = runner.StartRun(1);
            Assert.True(runner.RunUntil(() => runner.Server.Logged("pzb/played_level ") && runner.Server.Logged("pzb/level_count ")));
            // The run started above is logged with game_mode dogfight.
            Assert.Contains("[VX_ANALYTICS] Logging Event: played_level::game_mode:dogfight", vxConsole.Lines);

            // A mine placed at the ship's position ends the run and brings up the second-wind
            // screen; Enter moves past it to the end-game dialog.
            level.AddItem(EntityType.Mines, level.LocalPlayerShip.Position);
            Assert.True(runner.RunUntil(() => runner.Top<SecondWindScreen>()?.IsActive == true));
            runner.Press(Keys.Enter);
            Assert.True(runner.RunUntil(() => runner.Top<EndGameDialog>() != null, 400));
            // The first dog fight run of the player is their best on the server.
            Assert.True(runner.RunUntil(() => runner.Top<NewHighScoreLeaderboardScreen>()?.IsActive == true));
            // The server logs the submitted score, the level's maximum altitude, under this
            // player's name.
            Assert.True(runner.Server.Logged($"score highest_altitude/dogfight {vxPlatform.Player.Name}: {level.GetMaxAltitude()}"));
            runner.Top<NewHighScoreLeaderboardScreen>().OnCancel(PlayerIndex.One);
            Assert.True(runner.RunUntil(() => runner.Top<EndGameDialog>()?.IsActive == true));
            var gameOver = runner.Top<EndGameDialog>();
            var buttons = gameOver.InternalGUIManager.Items.OfType<vxButtonControl>().ToList();

            buttons.Single(b => b.Text == "Remove Ads").Select();
            // Purchasing is not available here, so the button only raises a notification.
            Assert.Contains(vxNotificationManager.Notifications, n => n.Text == "Purchasing is not available");

            buttons.Single(b => b.Text == "Share").Select();
            // Sharing records the screenshot path on the profile; the file must exist and be
            // non-empty.
            string shot = ((vxPlayerProfile)vxPlatform.Player).SharedImages.Last();
            Assert.True(File.Exists(shot) && new FileInfo(shot).Length > 0);

            buttons.Single(b => b.Text == "Global Leaderboards").Select();
            Assert.True(runner.RunUntil(() => runner.Top<LeaderboardDialog>()?.ScrollPanel.Items.Count > 0));
            runner.Top<LeaderboardDialog>().OKButton.Select();
            Assert.True(runner.RunUntil(() => runner.Top<EndGameDialog>()?.IsActive == true));

            // Every other restart shows an interstitial.
            int shown = vxAdManager.InterstitialsShown, counter = vxSettings.ReviewCounter;
            gameOver.OKButton.Select();
            Assert.True(runner.RunUntil(() => runner.Top<ShipSelectSliderUIScreen>()?.IsActive == true));
            Assert.Equal(shown + counter % 2, vxAdManager.InterstitialsShown);
            runner.Press(Keys.Escape);
            Assert.True(runner.RunUntil(() => runner.Top<ShipSelectSliderUIScreen>() == null));
            // Leaves the run so that Dispose can return to the main menu.
            runner.LeaveRun();
        }
}
}
