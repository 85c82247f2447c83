// The achievement, collection, option and event jobs as a player sees them (the player's process against the
// GameServer process, from the title to the main lobby and on); then the rules they rest on.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test edits a fresh copy of the shared answers for the URLs it needs, runs its own
    /// server process with them, drives the player by taps and checks the text dump of the screen.
    /// </summary>
    public class EventTests
    {
        /// <summary>
        /// Parsed again on every call, so one test's edits never reach another test's answers.
        /// </summary>
        static JObject Answers() { return JObject.Parse(GameServerProcess.Answers); }

        [Fact]
        public void AReceivedCompletedAchievementGivesWayToTheNextOne()
        {
            var answers = Answers();
            // The server reports achievement 101 as completed at value 5.
            answers["/User/AchievementInfo"]["AchievementList"] = JArray.Parse("[{ \"Index\": 101, \"CurValue\": 5, \"IsComplete\": true }]");
            using var server = new GameServerProcess(answers.ToString());
            string screen = new PlayerProcess.Session(server).Run("tap AchBtn");
            // The completed achievement is dropped from the window and the next one shows with no
            // progress out of its 10.
            Assert.Contains("EXT_Title \"Reach rank 10\"", screen);
            Assert.Contains("EXT_Count \"0/10\"", screen);
            Assert.DoesNotContain("Reach rank 5", screen);
        }

        [Fact]
        public void AGooglePlayersInformationBarOpensTheGooglePlayBoard()
        {
            // The three variables are set before both processes start, so the player process
            // inherits them as a signed-in Google Play user; the finally block clears them so
            // later tests start as guests.
            string[] device = { "GOOGLE_PLAY_USER_ID", "GOOGLE_PLAY_EMAIL", "GOOGLE_PLAY_ACCESS_TOKEN" };
            foreach (string name in device) Environment.SetEnvironmentVariable(name, "tamer-google");
            try
            {
                using var server = new GameServerProcess(Answers().ToString());
                // The guest-login taps in the title-to-lobby script are swapped for the Google
                // login and 300 frames of waiting.
                var player = new PlayerProcess.Session(server, PlayerProcess.TitleToLobby.Replace("tap GuestLogin\ntap EXT_OKButton",
                    "tap GoogleLogin\nframes 300"));
                string screen = player.Run("tap EXT_Leaderboard");
                // Carriage returns are stripped so the dump matches on any line ending; the
                // indentation shows both buttons nested under the 7500_GooglePlayOption window.
                Assert.Contains("7500_GooglePlayOption\n  LeaderboardBtn [button]\n  AchievementBtn [button]", screen.Replace("\r", ""));
                Assert.DoesNotContain("AchievementBtn", player.Run("tap AchievementBtn"));   // hidden, the achievements handed to Google Play
            }
            finally { foreach (string name in device) Environment.SetEnvironmentVariable(name, null); }
        }

        [Fact]
        public void ACollectionBookIconOpensItsEvolutionTable()
        {
            var answers = Answers();
            // Only unit 1002 is reported as collected, so the first book entry stays uncollected.
            answers["/User/CollectionInfo"]["ListCollectionDraderex"] = JArray.Parse("[1002]");
            using var server = new GameServerProcess(answers.ToString());
            // Taps the book's first icon, 0000, which opens that unit's page and its evolution
            // table.
            string screen = new PlayerProcess.Session(server).Run("tap GuideBtn", "tap GUICollectionBook/m_ScrollViewObject/m_Grid/0000");
            // The answer's collected Gabumon shows without a shadow, Agumon with one.
            Assert.Contains("0000\n        EXT_Icon sprite=Face_Agumon\n        EXT_Shadow\n      0001\n        EXT_Icon sprite=Face_Gabumon\n      0002", screen.Replace("\r", ""));
            Assert.Contains("EXT_BigName \"Agumon\"", screen);
            // The skill cooldown text comes from the unit's skill table row.
            Assert.Contains("EXT_Skill1Cool \"Cooldown 3 turns\"", screen);
            Assert.Contains("EXT_Grid\n    EXT_Prefab\n      EXT_Icon sprite=Face_Greymon\n      EXT_Name \"Greymon\"", screen.Replace("\r", ""));
        }

        [Fact]
        public void TheBackgroundSoundTurnsOffAndOnAndIsKeptInPlayerPrefs()
        {
            using var server = new GameServerProcess(Answers().ToString());
            var player = new PlayerProcess.Session(server);
            // Both toggles are switched on and OK saves them to the player's prefs file.
            string screen = player.Run("tap OptionBtn", "tap EXT_BGMute", "tap EXT_PushAlarm", "tap OKButton");
            Assert.Contains("EXT_BGMute toggle=on", screen);
            Assert.Contains("\"BG_Mute\":\"1\"", File.ReadAllText(player.PrefsFile));
            // A new start keeps both settings, and the window shows them when opened.
            screen = PlayerProcess.Run(server, "tap GUIMainTitle\ntap OptionBtn\nshow", player.PrefsFile);
            Assert.Contains("EXT_BGMute toggle=on", screen);
            Assert.Contains("EXT_PushAlarm toggle=on", screen);
            Assert.Contains("\"Push_Alarm_Setting\":\"1\"", File.ReadAllText(player.PrefsFile));
            // Cancel closes the window; the option button opens it again.
            screen = player.Run("tap CancelButton", "tap OptionBtn", "tap EXT_BGMute", "tap OKButton");
            Assert.Contains("EXT_BGMute toggle=off", screen);
            Assert.Contains("\"BG_Mute\":\"0\"", File.ReadAllText(player.PrefsFile));
        }

        [Fact]
        public void TheEventShopsRankingTabLoadsTheRankingPageInTheWebView()
        {
            using var server = new GameServerProcess(Answers().ToString());
            string screen = new PlayerProcess.Session(server).Run("tap EventRewardBtn", "tap EXT_RankTab");
            // The user's account and token go with the page's address; the page's server is not reachable here, so it stays hidden.
            Assert.Matches("WebShowArea web=http://ranking.example/ranking/totalrank\\?AccountID=1&AT=token-10001&val=\\d{14} hidden", screen);
        }

        [Fact]
        public void ACompletedAchievementIsReplacedByTheOneThatRequiresIt()
        {
            FrameworkTests.StartedGame();
            var achievement = new Game.User.Achievement();
            // The first call builds the achievement list from the table and returns true; every
            // later call returns false.
            Assert.True(achievement.CheckAchievementInfo());
            Assert.False(achievement.CheckAchievementInfo());   // the table's list is made once
            Assert.False(achievement.AchList.ContainsKey(102));
            // Value 5 reaches achievement 101 without completing it, which raises the exclamation
            // mark.
            achievement.SetAchievementData(new Share.Packet.Achievement { Index = 101, CurValue = 5, IsComplete = false });
            Assert.True(achievement.CheckExcMark());            // reached, not yet completed
            // Once completed, 101 leaves the list and 102, which requires it, takes its place.
            achievement.SetAchievementData(new Share.Packet.Achievement { Index = 101, CurValue = 5, IsComplete = true });
            Assert.False(achievement.AchList.ContainsKey(101));
            Assert.Equal("Reach rank 10", achievement.AchList[102].Title);
            // The mark goes away because 102 has not been reached yet.
            Assert.False(achievement.CheckExcMark());
        }

        [Fact]
        public void AReachedAchievementsCompleteButtonReceivesItAndTheListMovesOn()
        {
            var answers = Answers();
            answers["/User/AchievementInfo"]["AchievementList"] = JArray.Parse("[{ \"Index\": 101, \"CurValue\": 5, \"IsComplete\": false }]");
            using var server = new GameServerProcess(answers.ToString());
            string screen = new PlayerProcess.Session(server).Run("tap AchBtn", "tap EXT_Complete");   // /Achievement/Complete answers 101
            Assert.Contains("EXT_Title \"Reach rank 10\"", screen);
            // The next achievement is not reached yet, so its complete button is gone from the
            // dump.
            Assert.DoesNotContain("EXT_Complete [button]", screen);
        }
    }
}
