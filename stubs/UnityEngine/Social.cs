// Stand-in for the Unity engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms). The active platform is
// the device's local one until a plug-in (Google Play Games) sets Social.Active. The local user signs in as the
// player's settings say (UNITY_SOCIAL_SIGNIN=0 refuses; UNITY_SOCIAL_USER names the user); reports and lists
// answer false / empty while the user isn't signed in, and there is nothing stored to report.
using System;

namespace UnityEngine.SocialPlatforms
{
    public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        bool underage { get; }
        IUserProfile[] friends { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        void ReportProgress(Action<bool> callback);
    }

    public interface IScore
    {
        string leaderboardID { get; set; }
        long value { get; set; }
        string userID { get; }
        void ReportScore(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void Authenticate(ILocalUser user, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public string userName { get; internal set; } = "";
        public string id { get; internal set; } = "0";
        public bool isFriend { get { return false; } }
        public UserState state { get { return UserState.Offline; } }
        public bool authenticated { get; internal set; }
        public bool underage { get { return false; } }
        public IUserProfile[] friends { get { return new IUserProfile[0]; } }
        public void Authenticate(Action<bool> callback) { Social.Active.Authenticate(this, callback); }
    }

    public class Achievement : IAchievement
    {
        public string id { get; set; }
        public double percentCompleted { get; set; }
        public bool completed { get { return percentCompleted >= 100.0; } }
        public void ReportProgress(Action<bool> callback) { Social.ReportProgress(id, percentCompleted, callback); }
    }

    public class Score : IScore
    {
        public string leaderboardID { get; set; }
        public long value { get; set; }
        public string userID { get; internal set; }
        public void ReportScore(Action<bool> callback) { Social.ReportScore(value, leaderboardID, callback); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>The device's own platform: signs in per the player's settings; nothing to report, nothing stored.</summary>
    public class Local : ISocialPlatform
    {
        readonly Impl.LocalUser user = new Impl.LocalUser();
        public ILocalUser localUser { get { return user; } }
        public void Authenticate(ILocalUser who, Action<bool> callback)
        {
            bool ok = Environment.GetEnvironmentVariable("UNITY_SOCIAL_SIGNIN") != "0";
            if (ok && who is Impl.LocalUser u) { u.authenticated = true; u.userName = Environment.GetEnvironmentVariable("UNITY_SOCIAL_USER") ?? "Local user"; u.id = "1000"; }
            callback?.Invoke(ok);
        }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(user.authenticated); }
        public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(user.authenticated); }
        public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }
        public void LoadScores(string leaderboardID, Action<IScore[]> callback) { callback?.Invoke(new IScore[0]); }
        public void ShowAchievementsUI() { Debug.Log("Social.ShowAchievementsUI"); }
        public void ShowLeaderboardUI() { Debug.Log("Social.ShowLeaderboardUI"); }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static ISocialPlatform active;
        /// <summary>The platform the calls go to (a plug-in's Activate sets it).</summary>
        public static ISocialPlatform Active { get { return active ?? (active = new Local()); } set { active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
