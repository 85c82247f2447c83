// The lobby's shops and social screens as a player sees them: the player's process runs the game
// against the GameServer process, from the title to the main lobby and on into each screen; then the rules they rest on.
using System;
using System.IO;
using Game;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test builds its own GameServerProcess, disposed by using, and a new Session.
    /// Session.Run replays the whole script so far in a fresh process, so a test's later Run
    /// repeats every earlier command on a new player. A replaced answer reaches only the server
    /// built from it.
    /// </summary>
    public class ShopSocialTests
    {
        /// <summary>
        /// JSON text that maps each request URL to its canned answer; tests pass it as is or as an
        /// edited copy.
        /// </summary>
        static string Answers => GameServerProcess.Answers;

        /// <summary>A new player in the main lobby against that server.</summary>
        static PlayerProcess.Session InLobby(GameServerProcess server) { return new PlayerProcess.Session(server); }

        /// <summary>
        /// Session.Run appends the lines and a final show, and asserts the output has no "error:".
        /// Every step here therefore also checks that no command failed.
        /// </summary>
        static string Run(PlayerProcess.Session player, params string[] lines) { return player.Run(lines); }

        /// <summary>The answers file with one URL's answer replaced.</summary>
        static string AnswersWith(string url, string answer)
        {
            var all = Newtonsoft.Json.Linq.JObject.Parse(Answers);
            // The indexer replaces the whole answer at that URL, or adds it if the URL is absent.
            // The answer text must be a JSON object, or JObject.Parse throws.
            all[url] = Newtonsoft.Json.Linq.JObject.Parse(answer);
            return all.ToString();
        }

        [Fact]
        public void TheMarketShowsItsTabsAndGoodsFromTheTables()
        {
            using var server = new GameServerProcess(Answers);
            string screen = Run(InLobby(server), "tap Shop_Btn");
            Assert.Contains("GUIMarket", screen);
            Assert.Contains("EXT_TabText0 \"Eggs\"", screen);
            Assert.Contains("EXT_TabText1 \"Goods\"", screen);
            Assert.Contains("EXT_TitleText \"Money egg\"", screen);
            Assert.Contains("EXT_TitleText \"100 Carat\"", screen);
            Assert.Contains("EXT_ProductText \"1000\"", screen);
        }

        [Fact]
        public void BuyingWithMoneyAsksFirstAndSendsThePurchase()
        {
            using var server = new GameServerProcess(Answers);
            var player = InLobby(server);
            // The first two taps reach the product. The confirmation must appear before any
            // purchase is sent, since no OK has been tapped yet.
            string screen = Run(player, "tap Shop_Btn", "tap EXT_Tab1", "tap EXT_ProductGrid1/GUIBaseProduct");
            Assert.Contains("EXT_Text \"Buy this product?\"", screen);
            // The answer refreshes the user's contents and says what was bought.
            screen = Run(player, "tap EXT_OKButton");
            Assert.Contains("EXT_Text \"Stamina purchased.\"", screen);
            Assert.Contains("GUIMarket", screen);
        }

        [Fact]
        public void APurchaseThatTheServerRefusesShowsItsErrorText()
        {
            // Only the purchase URL's answer changes. Its nonzero ErrorCode makes the game show
            // the error text instead of a purchase message.
            using var server = new GameServerProcess(AnswersWith("/Shop/PurchaseNormalShop", "{ \"ErrorCode\": 1, \"Version\": \"\" }"));
            var player = InLobby(server);
            string screen = Run(player, "tap Shop_Btn", "tap EXT_Tab1", "tap EXT_ProductGrid1/GUIBaseProduct", "tap EXT_OKButton");
            Assert.Contains("EXT_Text \"An error occurred.\"", screen);
        }

        [Fact]
        public void ACashPurchaseEndsUnpaidAndUnlocksTheMarket()
        {
            using var server = new GameServerProcess(Answers);
            var player = InLobby(server);
            string screen = Run(player, "tap Shop_Btn", "tap EXT_Tab2", "tap EXT_ProductGrid2/GUIBaseProduct", "tap EXT_OKButton");
            // The payload came and billing answered "canceled": the market is back, its processing block hidden again.
            Assert.Contains("GUIMarket", screen);
            // show is the last command before quit, so this checks that the block's line is the
            // very last thing the screen printed.
            Assert.EndsWith("\nGUICashProcessBlock\n", screen);

            // A good whose limited group the server lists as bought is shown bought out and is not offered again.
            using var bought = new GameServerProcess(AnswersWith("/Shop/PurchasedLimitedProductList", "{ \"ErrorCode\": 0, \"Version\": \"\", \"ListLimitPurchaseGroup\": [1] }"));
            screen = Run(InLobby(bought), "tap Shop_Btn", "tap EXT_Tab2", "tap EXT_ProductGrid2/GUIBaseProduct");
            // Carriage returns are removed so the expected sequence of lines and indentation
            // matches on any platform: price row, icon list, then the limited-end marker.
            Assert.Contains("EXT_ProductText \"1100\"\n      EXT_IconList5\n      EXT_LimitedEnd\n", screen.Replace("\r", ""));
            // Tapping the bought-out good opens no confirmation.
            Assert.DoesNotContain("Buy this product?", screen);
        }

        [Fact]
        public void AGachaDrawFromTheMarketHatchesItsDraderex()
        {
            using var server = new GameServerProcess(Answers);
            var player = InLobby(server);
            string screen = Run(player, "tap Shop_Btn", "tap EXT_ProductGrid0/GUIBaseProduct", "tap EXT_OKButton");
            Assert.Contains("7000_HatchAnimation", screen);
            Assert.Contains("EXT_Name \"Agumon\"", screen);
            // The drawn monster is in the DigiVice once the hatch is closed.
            screen = Run(player, "frames 60", "tap EXT_UIEggHatchAnimation", "tap 4910_Hide", "tap DGVice_Btn");
            // One draw gives 3 here and ten draws give 12 below. The indexes in that answer
            // alternate between two values, but its ten IDs are distinct, so the count rises once
            // per drawn ID.
            Assert.Contains("EXT_ColletionCount \"[3/40]\"", screen);
        }

        [Fact]
        public void TenDrawsOpenTheirTenEggsAndJoinTheDigiVice()
        {
            using var server = new GameServerProcess(AnswersWith("/Market/PurchaseGacha", "{ \"ErrorCode\": 0, \"Version\": \"\", \"GroupID\": 1, "
                + "\"DraderexIndexList\": [1001, 1002, 1001, 1002, 1001, 1002, 1001, 1002, 1001, 1002], \"DraderexIDList\": [21, 22, 23, 24, 25, 26, 27, 28, 29, 30] }"));
            var player = InLobby(server);
            string screen = Run(player, "tap Shop_Btn", "tap EXT_ProductGrid0/GUIBaseProduct", "tap EXT_OKButton", "frames 60", "tap EXT_SkipHatchButton");
            // The tenth icon, EXT_DraderexTenIcon9, shows the face of index 1002, the tenth entry
            // of DraderexIndexList.
            Assert.Contains("EXT_DraderexTenIcon9 [button]\n      EXT_icon sprite=Face_Gabumon", screen.Replace("\r", ""));
            screen = Run(player, "tap EXT_CloseHatchButton", "tap 4910_Hide", "tap DGVice_Btn");
            // After the close and hide, no hatch animation is left on the screen.
            Assert.DoesNotContain("EXT_UIEggHatchAnimation", screen);
            Assert.Contains("EXT_ColletionCount \"[12/40]\"", screen);
        }

        [Fact]
        public void TheFriendButtonListsTheFriendsOfTheAnswer()
        {
            using var server = new GameServerProcess(Answers);
            string screen = Run(InLobby(server), "tap FriendBtn");
            Assert.Contains("GUIFriend", screen);
            Assert.Contains("EXT_UserName \"Sora\"", screen);
            Assert.Contains("EXT_DraderexName \"Gabumon\"", screen);
            Assert.Contains("EXT_CurFriend \"2\"", screen);
            Assert.Contains("EXT_MaxFriend \"30\"", screen);
        }

        [Fact]
        public void TheAchievementListShowsTheUsersProgress()
        {
            using var server = new GameServerProcess(Answers);
            string screen = Run(InLobby(server), "tap AchBtn");
            Assert.Contains("EXT_Title \"Reach rank 5\"", screen);
            Assert.Contains("EXT_Count \"3/5\"", screen);
        }

        [Fact]
        public void TheOptionScreenKeepsThePushSettingInPlayerPrefs()
        {
            using var server = new GameServerProcess(Answers);
            var player = InLobby(server);
            // The push toggle is flipped, then OKButton confirms the option screen.
            string screen = Run(player, "tap OptionBtn", "tap EXT_PushAlarm", "tap OKButton");
            Assert.Contains("EXT_UserNickname \"Tamer\"", screen);
            Assert.Contains("EXT_PushAlarm toggle=on", screen);
            // PrefsFile names the file of the latest Run, so this reads what that process saved.
            // The setting is stored as the string "1".
            Assert.Contains("\"Push_Alarm_Setting\":\"1\"", File.ReadAllText(player.PrefsFile));
        }

        [Fact]
        public void APriceComesFromTheNormalOrTheCashTableAndALimitedGroupIsRefused()
        {
            // This test runs in-process with no server or player process; StartedGame loads the
            // tables that Shop and LogicMarket read.
            FrameworkTests.StartedGame();
            var shop = new Shop();
            // Index 1001 is priced from the normal shop table and 2001 from the cash table.
            Assert.Equal(1000, shop.GetBuyValue(1001));
            Assert.Equal(1100, shop.GetBuyValue(2001));
            var info = IManager<UserManager>.Instance.GetInformation();
            Assert.False(LogicMarket.IsLimited(7));
            // Replacing the user's list with one holding group 7 makes IsLimited(7) true, while
            // group 0, which is not listed, stays false.
            info.LimitiedPurchase = new System.Collections.Generic.List<int> { 7 };
            Assert.True(LogicMarket.IsLimited(7));
            Assert.False(LogicMarket.IsLimited(0));
        }

        [Fact]
        public void TheCollectionBookShowsEveryTeamDraderexAsAnIcon()
        {
            using var server = new GameServerProcess(Answers);
            string screen = Run(InLobby(server), "tap GuideBtn");
            Assert.Contains("GUICollectionBook", screen);
            Assert.Contains("EXT_Icon sprite=Face_Agumon", screen);
            Assert.Contains("EXT_Icon sprite=Face_Gabumon", screen);
        }

        [Fact]
        public void TheLobbyRollsTheServerNotices()
        {
            using var server = new GameServerProcess(Answers);
            // Ten frames let the lobby's roll start; either notice is accepted because the test
            // does not pin which one is current.
            string screen = Run(InLobby(server), "frames 10");
            Assert.Matches("EXT_RollingMsg \"(Server maintenance on Monday at 3 AM.|The winter event has begun!)\"", screen);
        }

        [Fact]
        public void TheDayBonusOpensAfterTheTutorialWithTheDaysRewards()
        {
            var answers = Newtonsoft.Json.Linq.JObject.Parse(Answers);
            // With the attendance check false in the login answer, the lobby opens the day bonus
            // once the start's steps are done.
            answers["/Login"]["TodayAttendanceCheck"] = false;
            using var server = new GameServerProcess(answers.ToString());
            var player = InLobby(server);
            // Without new lines, this replays the lobby script and shows the screen.
            string screen = Run(player);
            Assert.Contains("SubTitle \"Day 1 of attendance\"", screen);
            Assert.Contains("draderex_ico sprite=Face_Agumon", screen);
            Assert.Contains("RewardLabel \"1000\"", screen);
            Assert.DoesNotContain("GUIDayBonus", Run(player, "tap CloseBtn"));
        }

        [Fact]
        public void TheEventShopShowsThePointsAndAsksBeforeTheExchange()
        {
            using var server = new GameServerProcess(Answers);
            string screen = Run(InLobby(server), "tap EventRewardBtn", "tap EXT_EventChangeButton");
            Assert.Contains("EXT_CoinCount \"150\"", screen);
            Assert.Contains("EXT_Text \"Exchange 100 event points for the event reward?\"", screen);
        }

        [Fact]
        public void TheInstanceShopOfTheUsersEscalatorGradeOpensAtLogin()
        {
            var answers = Newtonsoft.Json.Linq.JObject.Parse(Answers);
            // With the user's escalator grade set to 1, login opens that grade's instance shop.
            answers["/User/Info"]["CurEscallatorGrade"] = 1;
            using var server = new GameServerProcess(answers.ToString());
            string screen = Run(InLobby(server));
            Assert.Contains("GUIInstanceShopRoot", screen);
            Assert.Contains("Price \"100 Carat for 1100\"", screen);

            // Its button runs the cash purchase, which billing leaves unpaid (the cancel's answer here is an error); its close moves on.
            answers["/Shop/PurchaseCancel"]["ErrorCode"] = 1;
            using var cancel = new GameServerProcess(answers.ToString());
            var player = InLobby(cancel);
            Assert.Contains("EXT_Text \"An error occurred.\"", Run(player, "tap EXT_Buttons0"));
            // This run replays the error and then confirms it before the shop's close button is
            // tapped.
            Assert.DoesNotContain("GUIInstanceShopRoot", Run(player, "tap EXT_ConfirmButton", "tap InstanceShop/CloseBtn"));
        }

        [Fact]
        public void TheServerEventListShowsTheRunningEventsRate()
        {
            using var server = new GameServerProcess(Answers);
            string screen = Run(InLobby(server), "tap ServerEventBtn");
            Assert.Contains("EXT_Title \"Gold +50%\"", screen);
            Assert.Contains("EXT_UpDownSprite sprite=ServerEventUp", screen);
        }
    }
}
