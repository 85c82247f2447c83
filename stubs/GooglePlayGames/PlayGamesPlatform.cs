// Stand-in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform, PlayGamesLocalUser, BasicApi, OurUtils):
// a sign-in service that answers with the player's settings: no one is signed in unless the settings name an account.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    /// <summary>What the platform asks of the Google Play service.</summary>
    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback, bool silent);
        bool IsAuthenticated();
        void SignOut();
        string GetUserId();
        string GetUserDisplayName();
        string GetUserEmail();
        string GetAccessToken();
        void IncrementAchievement(string achievementId, int steps, Action<bool> callback);
        void ReportProgress(string achievementId, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
    }

    /// <summary>
    /// The device's Google account, as the player's settings give it (arguments or environment): GOOGLE_PLAY_USER_ID names the
    /// account (unset: sign-in fails), GOOGLE_PLAY_USER_NAME, GOOGLE_PLAY_EMAIL and GOOGLE_PLAY_ACCESS_TOKEN its details.
    /// Achievement steps and best scores are kept while signed in.
    /// </summary>
    public class SettingsClient : IPlayGamesClient
    {
        public string UserId = Environment.GetEnvironmentVariable("GOOGLE_PLAY_USER_ID");
        public string UserName = Environment.GetEnvironmentVariable("GOOGLE_PLAY_USER_NAME");
        public string Email = Environment.GetEnvironmentVariable("GOOGLE_PLAY_EMAIL");
        public string AccessToken = Environment.GetEnvironmentVariable("GOOGLE_PLAY_ACCESS_TOKEN");
        public readonly Dictionary<string, int> AchievementSteps = new Dictionary<string, int>();
        public readonly Dictionary<string, double> AchievementProgress = new Dictionary<string, double>();
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        bool signedIn;

        public void Authenticate(Action<bool> callback, bool silent)
        {
            // Sign-in succeeds whenever UserId is set, and silent is ignored. The plug-in signs in
            // through Google Play services instead.
            signedIn = !string.IsNullOrEmpty(UserId);
            callback?.Invoke(signedIn);
        }
        public bool IsAuthenticated() { return signedIn; }
        public void SignOut() { signedIn = false; }
        public string GetUserId() { return signedIn ? UserId : ""; }
        public string GetUserDisplayName() { return signedIn ? UserName ?? "" : ""; }
        public string GetUserEmail() { return signedIn ? Email ?? "" : ""; }
        public string GetAccessToken() { return signedIn ? AccessToken ?? "" : ""; }

        public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
        {
            if (signedIn) { AchievementSteps.TryGetValue(achievementId, out int n); AchievementSteps[achievementId] = n + steps; }
            callback?.Invoke(signedIn);
        }
        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (signedIn) { AchievementProgress.TryGetValue(achievementId, out double p); AchievementProgress[achievementId] = Math.Max(p, progress); }
            callback?.Invoke(signedIn);
        }
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // Only the best score per board is kept, in memory. The plug-in submits every score to
            // the leaderboard service.
            if (signedIn && (!Scores.TryGetValue(board, out long best) || score > best)) Scores[board] = score;
            callback?.Invoke(signedIn);
        }
    }
}

namespace GooglePlayGames.OurUtils
{
    /// <summary>The plug-in's helper object in the scene: runs its coroutines, kept across scene loads.</summary>
    public class PlayGamesHelperObject : MonoBehaviour
    {
        static PlayGamesHelperObject instance;

        public static void CreateObject()
        {
            if (instance) return;
            var go = new GameObject("PlayGames_QueueRunner");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<PlayGamesHelperObject>();
        }

        public static void RunCoroutine(IEnumerator action)
        {
            CreateObject();
            instance.StartCoroutine(action);
        }

        void OnDestroy() { if (instance == this) instance = null; }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;

    public class PlayGamesLocalUser : ILocalUser
    {
        readonly PlayGamesPlatform platform;
        internal PlayGamesLocalUser(PlayGamesPlatform platform) { this.platform = platform; }

        public void Authenticate(Action<bool> callback) { platform.Authenticate(callback); }
        public void Authenticate(Action<bool> callback, bool silent) { platform.Authenticate(callback, silent); }
        public bool authenticated { get { return platform.IsAuthenticated(); } }
        public string userName { get { return platform.GetUserDisplayName(); } }
        public string id { get { return platform.GetUserId(); } }
        public string Email { get { return platform.Client.GetUserEmail(); } }
        public string accessToken { get { return platform.GetAccessToken(); } }
        public bool underage { get { return false; } }
        public bool isFriend { get { return false; } }
        public UserState state { get { return authenticated ? UserState.Online : UserState.Offline; } }
        public IUserProfile[] friends { get { return new IUserProfile[0]; } }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly PlayGamesLocalUser user;

        public static bool DebugLogEnabled { get; set; }
        /// <summary>
        /// The default instance uses SettingsClient, while the plug-in builds a client that talks
        /// to Google Play services.
        /// </summary>
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform(new SettingsClient())); } }

        public PlayGamesPlatform(IPlayGamesClient client)
        {
            Client = client ?? throw new ArgumentNullException("client");
            user = new PlayGamesLocalUser(this);
        }

        public IPlayGamesClient Client { get; private set; }
        public ILocalUser localUser { get { return user; } }

        /// <summary>Makes Google Play Games the platform behind Unity's Social calls.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            PlayGamesHelperObject.CreateObject();
            return Instance;
        }

        public void Authenticate(Action<bool> callback) { Authenticate(callback, false); }
        public void Authenticate(Action<bool> callback, bool silent)
        {
            Client.Authenticate(ok => { if (DebugLogEnabled) Debug.Log("[Play Games Plugin] Authentication " + (ok ? "succeeded" : "failed")); callback?.Invoke(ok); }, silent);
        }
        public void Authenticate(ILocalUser unused, Action<bool> callback) { Authenticate(callback, false); }
        public bool IsAuthenticated() { return Client.IsAuthenticated(); }
        public void SignOut() { Client.SignOut(); }
        public string GetUserId() { return Client.GetUserId(); }
        public string GetUserDisplayName() { return Client.GetUserDisplayName(); }
        public string GetAccessToken() { return Client.GetAccessToken(); }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) { Client.IncrementAchievement(achievementID, steps, callback); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Client.ReportProgress(achievementID, progress, callback); }
        public void ReportScore(long score, string board, Action<bool> callback) { Client.ReportScore(score, board, callback); }
        /// <summary>
        /// Always answers with no achievements, while the plug-in loads them from the service.
        /// </summary>
        public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }
        /// <summary>
        /// Always answers with no scores, while the plug-in loads them from the leaderboard.
        /// </summary>
        public void LoadScores(string leaderboardID, Action<IScore[]> callback) { callback?.Invoke(new IScore[0]); }
        /// <summary>
        /// Only logs, and only when DebugLogEnabled is set, while the plug-in opens its
        /// achievements and leaderboard screens.
        /// </summary>
        public void ShowAchievementsUI() { if (DebugLogEnabled) Debug.Log("[Play Games Plugin] ShowAchievementsUI"); }
        public void ShowLeaderboardUI() { if (DebugLogEnabled) Debug.Log("[Play Games Plugin] ShowLeaderboardUI"); }
    }
}
