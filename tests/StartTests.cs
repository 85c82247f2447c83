// The start's jobs as a player sees them: the player's process against the GameServer process, from the
// Title scene to the main lobby; then a rule they rest on (a receiver's update, an error answer's path).
using System;
using System.IO;
using Game;
using Game.Network;
using Share;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Most tests drive a player process against a GameServerProcess. The others call
    /// FrameworkTests.StartedGame and work in this test process, reading its tables, objects and
    /// screen directly.
    /// </summary>
    public class StartTests
    {
        static string Answers => GameServerProcess.Answers;

        /// <summary>
        /// Script prefixes: GuestLogin is TitleToLobby without its last line, so a test can type
        /// its own name.
        /// </summary>
        const string Agreement = "tap EXT_CheckBox0\ntap EXT_CheckBox1\ntap EXT_ConfirmButton\n";
        const string GuestLogin = Agreement + "tap PopUp/Close\ntap PopUp/Close\ntap GUIMainTitle\ntap GuestLogin\ntap EXT_OKButton\n";

        [Fact]
        public void TheTitlesTouchTextComesFromTheStringTable()
        {
            // StartedGame loads the string table in this process so the expected touch text can be
            // computed here.
            FrameworkTests.StartedGame();
            using var server = new GameServerProcess(Answers);
            Assert.Contains("EXT_TouchText \"" + GameText.GetText(1001) + "\"", PlayerProcess.Run(server, "show"));
        }

        [Fact]
        public void TheNoticeAndTheEventPopupAppearAtTheTitleAndClose()
        {
            using var server = new GameServerProcess(Answers);
            // Each show prints a line reading Title. Splitting on it gives screens[0] as the
            // output before the first show, then one part per show: after the agreement, after one
            // close, and after two.
            string[] screens = PlayerProcess.Run(server, Agreement + "show\ntap PopUp/Close\nshow\ntap PopUp/Close\nshow").Split("\nTitle\n");
            Assert.Contains("GUINoticePopup", screens[1]);
            Assert.DoesNotContain("GUINoticePopup", screens[2]);
            Assert.Contains("GUIEventPopup", screens[2]);
            Assert.DoesNotContain("GUIEventPopup", screens[3]);
            Assert.Contains("GUIMainTitle", screens[3]);
        }

        [Fact]
        public void ANameThatTheFilterRefusesShowsItsMessageAndAGoodOneGoesOn()
        {
            using var server = new GameServerProcess(Answers);
            string output = PlayerProcess.Run(server, GuestLogin + "type EXT_Input admin\nshow\ntype EXT_Input Tamer\nshow");
            // Only output before the first lobby line is kept. If the lobby never appears, IndexOf
            // gives -1, refused is empty, and the checks below fail.
            string refused = output.Substring(0, output.IndexOf("GUIMainLobby", StringComparison.Ordinal) + 1);
            Assert.Contains("EXT_ErrorMessage \"특수 기호 및 제한단어는 입력하실 수 없습니다.\"", refused);
            Assert.Contains("GUIInputName", refused);
            Assert.DoesNotContain("error:", output);
            Assert.Contains("EXT_NickName \"Tamer\"", output);
        }

        [Fact]
        public void ALoginAnswerThatTheAccountIsLeavingOpensTheExitReasonPopup()
        {
            // tests/answers-account-exit.json: /Login answers E_Login_AccountExit, the cancel answers E_Fail.
            using var server = new GameServerProcess(File.ReadAllText(Path.Combine(GameServerProcess.Root, "tests/answers-account-exit.json")));
            // Three shows give screens[1] to screens[3]: the exit popup, the cancel's error, then
            // the screen after confirm and close.
            string[] screens = PlayerProcess.Run(server, GuestLogin + "type EXT_Input Tamer\nshow\n"
                + "type EXT_ExitCancelReasonText I stay\ntap EXT_ExitCancelReasonButton\nshow\ntap EXT_ConfirmButton\ntap EXT_CloseButton\nshow").Split("\nTitle\n");
            Assert.Contains("EXT_TitleText \"This account is leaving the game.", screens[1]);
            // The reason goes to /Option/AccountExitCancel; its error answer shows the ErrorString table's text.
            Assert.Contains("EXT_Text \"An error occurred.\"", screens[2]);
            Assert.DoesNotContain("GUIExitCancelReason", screens[3]);
            Assert.DoesNotContain("GUIMainLobby", screens[3]);
            Assert.DoesNotContain("GUIInputName", screens[3]);
        }

        [Fact]
        public void TheMainLobbyShowsTheNameRankStaminaAndMoneyOfTheAnswers()
        {
            // The edit needs this exact text in the answers file; otherwise the answers are
            // unchanged and the rank checks fail.
            using var server = new GameServerProcess(Answers.Replace("\"Rank\": 3, \"Exp\": 40,", "\"Rank\": 8, \"Exp\": 400,"));
            string screen = PlayerProcess.Run(server, PlayerProcess.TitleToLobby + "show");
            Assert.Contains("GUIMainLobby", screen);
            Assert.Contains("EXT_NickName \"Tamer\"", screen);
            Assert.Contains("EXT_Rank \"8\"", screen);
            Assert.Contains("EXT_Money \"12000\"", screen);
            Assert.Contains("EXT_Stamina_Current \"25/64\"", screen);   // User_Growth's rank 8
            Assert.Contains("EXT_EXPLabel \"25%\"", screen);            // 400 of its 1600
        }

        [Fact]
        public void TheBattleStatusReceiverPutsTheAnswerIntoTheUsersContentsAndAnErrorAnswerOnlyShowsItsText()
        {
            FrameworkTests.StartedGame();
            // The receiver is taken from the HttpObject of the started game, and its handler is
            // called directly with no server.
            var receiver = GameObject.Find("HttpObject").GetComponent<UserPacket>();
            var info = IManager<UserManager>.Instance.Get<Game.User.Information>();

            receiver.OnBattleStatus(GameUtil.JsonDeserialize<Share.Packet.StoC.BattleStatus>(
                @"{ ""ErrorCode"": 0, ""StaminaCount"": 25, ""StaminaUpdateTime"": ""2026-12-10T12:00:00"", ""PlayDailyDungeon"": 2,
                    ""ListStage"": [ { ""StageIndex"": 10101, ""isClearCondition1"": true, ""isClearCondition2"": false } ] }"));
            Assert.Equal(25, info.StaminaContainer.GetStaminaCount(Const_Stamina.E_StaminaType.STAGE_STAMINA));
            Assert.Equal(2, info.DailyDungeonClearCount);
            Assert.True(info.IsClearMapDeath(10101));
            Assert.False(info.IsClearMapSkill(10101));

            // An answer with an error code keeps its other fields out of the user's contents:
            // stamina stays 25, not 3.
            receiver.OnBattleStatus(GameUtil.JsonDeserialize<Share.Packet.StoC.BattleStatus>(@"{ ""ErrorCode"": ""E_Fail"", ""StaminaCount"": 3 }"));
            Assert.Equal(25, info.StaminaContainer.GetStaminaCount(Const_Stamina.E_StaminaType.STAGE_STAMINA));
            // Screen() reads the player's current screen in this process, where the error popup
            // now shows.
            Assert.Contains("An error occurred.", UnityPlayer.Player.Screen());
        }
    }
}
