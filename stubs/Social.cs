// Stand-in for Game Center through Unity's Social API, a sign-in service that is not rebuilt here: the local
// player signs in at once, and what is reported is kept, answered true and printed when a board is shown.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly List<string> achievements = new List<string>(), scores = new List<string>();

        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements.Add(achievementID + " " + progress + "%");
            Debug.Log("Game Center: achievement " + achievements[^1]);
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.Add(board + " " + score);
            Debug.Log("Game Center: score " + scores[^1]);
            callback(true);
        }

        public static void ShowAchievementsUI() => Debug.Log("Game Center achievements: " + string.Join(", ", achievements));

        public static void ShowLeaderboardUI() => Debug.Log("Game Center leaderboard: " + string.Join(", ", scores));
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Game Center: local player signed in");
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>Only here so that the namespace the game names exists.</summary>
    public class GameCenterPlatform { }
}
