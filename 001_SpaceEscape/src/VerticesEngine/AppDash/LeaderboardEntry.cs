/*
 * One leaderboard row as plain public fields: the player, the board, the platform and mode, a
 * 64-bit score and a second 64-bit value, auxscore.
 */
namespace VerticesEngine.AppDash
{
    public struct LeaderboardEntry
    {
        public string appId;
        public string leaderboard;
        public string id;
        public string icon;
        public string name;
        public string platform;
        public string gameMode;
        public long score;
        public long auxscore;            
    }
}
