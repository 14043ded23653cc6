// Stand-in for the Unity engine's social API (UnityEngine.Social and UnityEngine.SocialPlatforms): the
// interfaces a platform implements and the static front that hands each call on to Social.Active.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Null until a host sets it, so every call below throws NullReferenceException before
        /// then; Unity's Social.Active instead falls back to a default platform when none is set.
        /// </summary>
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }

        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        public static ILeaderboard CreateLeaderboard() { return Active.CreateLeaderboard(); }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

        public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void Authenticate(ILocalUser user, Action<bool> callback);
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        ILeaderboard CreateLeaderboard();
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        string formattedValue { get; }
        DateTime date { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        Range range { get; set; }
        UserScope userScope { get; set; }
        TimeScope timeScope { get; set; }
        IScore[] scores { get; }
        bool loading { get; }
        void LoadScores(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
    }

    /// <summary>
    /// Empty here; Unity's IAchievementDescription declares id, title, image and description
    /// members.
    /// </summary>
    public interface IAchievementDescription
    {
    }

    public struct Range
    {
        public int from;
        public int count;

        public Range(int fromValue, int valueCount)
        {
            from = fromValue;
            count = valueCount;
        }
    }

    public enum UserScope
    {
        Global,
        FriendsOnly
    }

    public enum TimeScope
    {
        Today,
        Week,
        AllTime
    }

    public enum UserState
    {
        Online,
        OnlineAndAway,
        OnlineAndBusy,
        Offline,
        Playing
    }
}
