using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using VerticesEngine.AppDash;
using VerticesEngine.Profile;
using Xunit;

namespace SpaceEscape.Tests
{
    [Collection("game")]
    public sealed class GameServicesTests
    {
        readonly GameRunner runner;

        public GameServicesTests(GameRunner runner) => this.runner = runner;

        static bool ShipFlagsOn() =>
            AppDashManager.CloudConfig.TryGetConfig(ConficKeys.isShipEnabled_Spiker, out bool spiker) && spiker &&
            AppDashManager.CloudConfig.TryGetConfig(ConficKeys.isShipEnabled_Lifter, out bool lifter) && lifter;

        [Fact]
        public void CloudConfigComesFromTheServerAndFromTheCacheWhenItIsDown()
        {
            string cacheFile = Path.Combine(runner.DataRoot, "Cache", "cloudconfig.json");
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
        public void LeaderboardKeepsEachPlayersBestAndRanksIt()
        {
            var other = new LeaderboardEntry { appId = runner.Game.GetAppGuid(), leaderboard = "highest_altitude", gameMode = "insane", id = "other", name = "Other", score = 500 };
            using (var http = new HttpClient())
                http.Send(new HttpRequestMessage(HttpMethod.Post, runner.Server.Url + "leaderboard/update")
                    { Content = new StringContent(JsonConvert.SerializeObject(other), Encoding.UTF8, "application/json") }).EnsureSuccessStatusCode();

            LeaderboardResponse? best = null, lower = null;
            List<LeaderboardEntry> board = null;
            AppDashManager.Instance.AddNewLeaderboardStat("highest_altitude", "insane", 300, response => best = response);
            Assert.True(runner.RunUntil(() => best != null));
            AppDashManager.Instance.AddNewLeaderboardStat("highest_altitude", "insane", 200, response => lower = response);
            Assert.True(runner.RunUntil(() => lower != null));
            AppDashManager.Instance.GetLeaderboard("highest_altitude", "insane", entries => board = entries);
            Assert.True(runner.RunUntil(() => board != null));

            Assert.True(best.Value.IsNewHightScore);
            Assert.Equal("2", best.Value.msg);
            Assert.False(lower.Value.IsNewHightScore);
            Assert.Equal(new[] { ("other", 500L), (vxPlatform.Player.Id, 300L) }, board.Select(e => (e.id, e.score)));
        }

        [Fact]
        public void LoggedEventReachesTheServer()
        {
            AppDashManager.Instance.LogEvent("level_count", new { platform = "itchio", count = "1" });
            Assert.True(runner.RunUntil(() => runner.Server.Logged("pzb/level_count {\"platform\":\"itchio\",\"count\":\"1\"}")));
        }
    }
}
