// Growth: compose and favor from the monster's detail to the server's answer applied, and what each refuses.
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Tests
{
    public class GrowthTests
    {
        /// <summary>stubs/GameServer/answers.json with Agumon at level 20 (ID 1, on the team), Gabumon at level 3 (ID 2, on
        /// the team) with that favor, Agumon at level 1 (ID 9), and two gifts: 501 (+50 favor, up to favor level 1) and
        /// 502 (+100, for favor level 0).</summary>
        static string Answers(int gabumonsFavor)
        {
            // Each call parses the shared stub answers anew, so one test's changes never reach
            // another; only the monster list and the item list are replaced.
            JsonNode answers = JsonNode.Parse(GameServerProcess.Answers);
            answers["/Draderex/DraderexInfo"]["ListDraderex"] = JsonNode.Parse(@"[
                {""DraderexID"":1,""DraderexIndex"":1001,""Level"":20,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1},
                {""DraderexID"":2,""DraderexIndex"":1002,""Level"":3,""LovePoint"":" + gabumonsFavor + @",""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1},
                {""DraderexID"":9,""DraderexIndex"":1001,""Level"":1,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1}]");
            answers["/Inven/GetItems"]["ListItem"] = JsonNode.Parse(@"[{""ItemID"":501,""ItemIndex"":50001},{""ItemID"":502,""ItemIndex"":50002}]");
            return answers.ToJsonString();
        }

        [Fact]
        public void AComposeSpendsTheChosenMonsterAndTakesTheAnswersLevelAndMoney()
        {
            using var server = new GameServerProcess(Answers(0));
            var player = new PlayerProcess.Session(server);

            // The monster off the team fills the first material slot and the compose may start.
            string compose = LobbyTests.Section(player.Run(LobbyTests.Slot(player.Run("tap DGVice_Btn"), "Gabumon", 3), "tap 5010_Mix", "tap EXT_UICompose_Grid/item#0"), "GUICompose");
            Assert.Contains("Index_Label_1 \"9\"", compose);
            Assert.Contains("EXT_Mat_Array0 sprite=Face_Agumon", compose);
            Assert.Contains("EXT_ComposeMoney \"3000\"", compose);   // the Mix table's cost of a child-grade material
            Assert.Contains("3113_ComposeBtn [button]", compose);

            // /Mix/Draderex answers Gabumon at level 5, the material gone, 9,000 money left.
            string screen = player.Run("tap 3113_ComposeBtn", "frames 300");
            compose = LobbyTests.Section(screen, "GUICompose");
            Assert.Contains("EXT_Info_CurrentLevel \"5\"", compose);
            Assert.DoesNotContain("Mat_DraderexIndex \"9\"", compose);
            Assert.Contains("3113_ComposeBtn [button disabled]", compose);
            // Money is read from the lobby's information bar, not the compose screen: 12,000 less
            // the 3,000 cost is the 9,000 shown.
            Assert.Contains("EXT_Money \"9000\"", LobbyTests.Section(screen, "GUIInformation"));
        }

        [Fact]
        public void WithLessMoneyThanItsCostAChosenMaterialLeavesTheComposeShutAndATapTakesItBack()
        {
            JsonNode answers = JsonNode.Parse(Answers(0));
            // 2,000 is below the 3,000 the material costs, so the compose button stays disabled
            // once the material is chosen.
            answers["/User/Info"]["Money"] = 2000;
            using var server = new GameServerProcess(answers.ToJsonString());
            var player = new PlayerProcess.Session(server);

            string compose = LobbyTests.Section(player.Run(LobbyTests.Slot(player.Run("tap DGVice_Btn"), "Gabumon", 3), "tap 5010_Mix", "tap EXT_UICompose_Grid/item#0"), "GUICompose");
            Assert.Contains("Index_Label_1 \"9\"", compose);
            Assert.Contains("3113_ComposeBtn [button disabled]", compose);

            // A second tap on the same grid item takes the material back: the slot's count and
            // check label return to 0.
            compose = LobbyTests.Section(player.Run("tap EXT_UICompose_Grid/item#0"), "GUICompose");
            Assert.Contains("Index_Label_1 \"0\"", compose);
            Assert.Contains("CheckLabel \"0\"", compose);
        }

        [Fact]
        public void AFavorGiftIsUsedUpAndTheFavorTakesTheAnswersPoints()
        {
            using var server = new GameServerProcess(Answers(0));
            var player = new PlayerProcess.Session(server);

            // The chosen gift (502, +100) shows what it adds: favor 100's +10 HP.
            string screen = player.Run(LobbyTests.Slot(player.Run("tap DGVice_Btn"), "Gabumon", 3), "tap EXT_FavorButton", "tap EXT_UIFavor_Grid/item#0");
            Assert.Contains("EXT_SelectCount \"[1/2]\"", LobbyTests.Section(screen, "GUIFavor_bg"));
            Assert.Contains("EXT_PlusHP \"10\"", LobbyTests.Section(screen, "GUIFavor"));

            // /Draderex/LovePointUp answers favor 100: the gift is gone, the favor level rises.
            string favor = LobbyTests.Section(player.Run("tap GiveButton"), "GUIFavor_bg");
            Assert.DoesNotContain("EXT_index \"502\"", favor);
            Assert.Contains("EXT_FavorLevel \"2\"", favor);
            Assert.Contains("EXT_Count \"[1/40]\"", favor);
        }

        [Fact]
        public void AGiftBelowTheMonstersFavorLevelCannotBeChosenAndNothingIsSent()
        {
            // Favor 150 is past the favor level that gift 502 requires, so it is listed disabled,
            // and GiveButton leaves it in place.
            using var server = new GameServerProcess(Answers(150));
            var player = new PlayerProcess.Session(server);

            string favor = LobbyTests.Section(player.Run(LobbyTests.Slot(player.Run("tap DGVice_Btn"), "Gabumon", 3), "tap EXT_FavorButton", "tap EXT_UIFavor_Grid/item#0", "tap GiveButton"), "GUIFavor_bg");
            Assert.Contains("EXT_enable \"0\"", favor);
            Assert.Contains("EXT_SelectCount \"[0/2]\"", favor);
            Assert.Contains("EXT_index \"502\"", favor);
        }
    }
}
