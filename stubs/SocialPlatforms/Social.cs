// Stand-in for Unity's Social (UnityEngine): sign-in of the local player, achievements and leaderboard scores
// kept in memory; the show-UI calls only log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
    public static class Social
    {
        static readonly LocalUser user = new LocalUser();
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

        public static ILocalUser localUser { get { return user; } }

        // Not Unity API: the best score reported on each leaderboard, by leaderboard id.
        public static IReadOnlyDictionary<string, long> ReportedScores { get { return scores; } }

        // Not Unity API: the reported achievements, by achievement id.
        public static IReadOnlyDictionary<string, Achievement> ReportedAchievements { get { return achievements; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool success = user.authenticated;
            if (success)
            {
                if (!scores.TryGetValue(board, out long best) || score > best)
                {
                    scores[board] = score;
                }
            }
            Debug.Log("Social.ReportScore " + board + " = " + score + (success ? "" : " (not signed in)"));
            callback(success);
        }

        // Progress is a percentage (100 completes it) and never goes down, as on Google Play.
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool success = user.authenticated;
            if (success)
            {
                if (!achievements.TryGetValue(achievementID, out Achievement achievement))
                {
                    achievement = new Achievement(achievementID, 0);
                    achievements[achievementID] = achievement;
                }
                achievement.percentCompleted = Math.Max(achievement.percentCompleted, progress);
            }
            Debug.Log("Social.ReportProgress " + achievementID + " = " + progress + (success ? "" : " (not signed in)"));
            callback(success);
        }

        // Gives copies of the reported achievements (none before sign-in).
        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            IAchievement[] loaded = new IAchievement[0];
            if (user.authenticated)
            {
                loaded = achievements.Values.Select(a => (IAchievement)new Achievement(a.id, a.percentCompleted)).ToArray();
            }
            callback(loaded);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social.ShowAchievementsUI: " + achievements.Count + " achievements");
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social.ShowLeaderboardUI: " + scores.Count + " leaderboards");
        }

        // Not Unity API: signs the player out and forgets achievements and scores.
        public static void ResetForTest()
        {
            user.authenticated = false;
            scores.Clear();
            achievements.Clear();
        }
    }
}
