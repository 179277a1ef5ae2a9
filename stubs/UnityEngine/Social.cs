// Stand-in for the Unity engine: Social and the SocialPlatforms interfaces; the default local platform never signs in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Social passes each call to one shared platform, which is created as Local on first use and
    /// set back to null by Restore. Local answers each callback at once, with false or an empty
    /// array, and its UI calls do nothing.
    /// </summary>
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface IAchievement
    {
        double percentCompleted { get; set; }
        void ReportProgress(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public class Local : ISocialPlatform
    {
        sealed class User : ILocalUser
        {
            public bool authenticated { get { return false; } }
            /// <summary>
            /// Unity's own Local platform signs the user in and calls back true. This one always
            /// calls back false.
            /// </summary>
            public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
        }

        readonly ILocalUser user = new User();
        public ILocalUser localUser { get { return user; } }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
        public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
        public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;
        public static ISocialPlatform Active { get { return active ?? (active = new Local()); } set { active = value; } }
        internal static void Restore() { active = null; }

        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
