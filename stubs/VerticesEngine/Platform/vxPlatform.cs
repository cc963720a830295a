// Stand-in for the VerticesEngine game engine: the platform services (a local player on this machine).
using System;
using System.Collections.Generic;

namespace VerticesEngine
{
    /// <summary>An id that differs by store: the desktop takes the first one that is set.</summary>
    public class vxPlatformString
    {
        public string Android { get; }
        public string iOS { get; }
        public string Value => string.IsNullOrEmpty(Android) ? iOS : Android;

        public vxPlatformString(string android, string ios)
        {
            Android = android;
            iOS = ios;
        }

        public override string ToString() => Value;
    }
}

namespace VerticesEngine.Profile
{
    public class vxAchievement
    {
        public string Id { get; }
        public bool Achieved { get; set; }
        public vxAchievement(string id) { Id = id; }
    }

    /// <summary>The signed-in player and the services of the platform.</summary>
    public interface vxIPlayerProfile
    {
        bool IsSignedIn { get; }
        string Name { get; }
        string Id { get; }
        Dictionary<object, vxAchievement> Achievements { get; }
        void UnlockAchievement(object key);
        void SubmitLeaderboardScore(string id, long score);
        void ViewAllLeaderboards();
        void OpenStorePage(string storeId);
        void OpenURL(string url);
        void ShareImage(string path, string text);
    }

    /// <summary>
    /// The local stand-in: the player is signed in as the local user; achievements and scores
    /// are recorded and written to the console; URLs, store pages and shares are recorded, not
    /// opened.
    /// </summary>
    public class vxPlayerProfile : vxIPlayerProfile
    {
        public bool IsSignedIn => true;
        public string Name { get; } = Environment.UserName;
        public string Id => "local-" + Name;
        public Dictionary<object, vxAchievement> Achievements { get; } = new Dictionary<object, vxAchievement>();
        public List<KeyValuePair<string, long>> SubmittedScores { get; } = new List<KeyValuePair<string, long>>();
        public List<string> OpenedURLs { get; } = new List<string>();
        public List<string> SharedImages { get; } = new List<string>();

        public void UnlockAchievement(object key)
        {
            if (!Achievements.TryGetValue(key, out var achievement))
                Achievements[key] = achievement = new vxAchievement(key.ToString());
            achievement.Achieved = true;
            vxConsole.WriteLine("Achievement unlocked: " + key + " (" + achievement.Id + ")");
        }

        public void SubmitLeaderboardScore(string id, long score)
        {
            SubmittedScores.Add(new KeyValuePair<string, long>(id, score));
            vxConsole.WriteLine("Leaderboard score: " + id + " = " + score);
        }

        public void ViewAllLeaderboards() => vxConsole.WriteLine("Leaderboards viewed");

        public void OpenStorePage(string storeId) => OpenURL("store://" + storeId);

        public void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            vxConsole.WriteLine("URL: " + url);
        }

        public void ShareImage(string path, string text)
        {
            SharedImages.Add(path);
            vxConsole.WriteLine("Share: " + path + " " + text);
        }
    }

    public static class vxPlatform
    {
        public static vxIPlayerProfile Player { get; set; } = new vxPlayerProfile();
        public static vxPlatformType Platform => vxPlatformType.ItchIO;
    }
}
