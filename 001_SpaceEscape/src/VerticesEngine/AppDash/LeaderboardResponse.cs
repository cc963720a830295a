/*
 * Reply to a leaderboard call: a numeric result code, a message and a new-high-score flag.
 */
namespace VerticesEngine.AppDash
{
    public struct LeaderboardResponse
    {
        public int result;
        public string msg;
        public bool IsNewHightScore;
    }
}
