// Issue 4's inventory remainder (sorting), emblems and artifacts as a player sees them: the player's process against the
// GameServer process, from the title to the DigiVice screen (4000_Inventory, 1100_TeamSetting).
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Tests
{
    public class ArtifactTests
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

        /// <summary>stubs/GameServer/answers.json with each change: "/URL" = that answer, or "/URL.Field" = that field of its answer.</summary>
        static string Answers(params (string key, string json)[] changes)
        {
            JsonNode answers = JsonNode.Parse(File.ReadAllText(Path.Combine(Root, "stubs/GameServer/answers.json")));
            foreach (var (key, json) in changes)
            {
                int dot = key.IndexOf('.');
                if (dot < 0) answers[key] = JsonNode.Parse(json);
                else answers[key.Substring(0, dot)][key.Substring(dot + 1)] = JsonNode.Parse(json);
            }
            return answers.ToJsonString();
        }

        // Besides the team's Agumon (ID 1) and Gabumon (ID 2) at level 3: Agumon at level 1 and Gabumon at level 7.
        const string FourMonsters = @"[
            {""DraderexID"":1,""DraderexIndex"":1001,""Level"":3,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1},
            {""DraderexID"":2,""DraderexIndex"":1002,""Level"":3,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1},
            {""DraderexID"":9,""DraderexIndex"":1001,""Level"":1,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1},
            {""DraderexID"":10,""DraderexIndex"":1002,""Level"":7,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1}]";

        [Fact]
        public void TheSortPopUpOrdersTheInventoryByTheChosenOrder()
        {
            using var server = new GameServerProcess(Answers(("/Draderex/DraderexInfo.ListDraderex", FourMonsters)));
            var player = new PlayerProcess.Session(server);

            // The popup shows the saved order focused (by time, high first: the first button).
            string screen = player.Run("tap DGViceBtn", "tap SortButton");
            Assert.Contains("EXT_FocusSortBtns0 [button]\n    1000_Enable_1", LobbyTests.Section(screen, "GUISortPopUp"));

            // Level, high first (button 10): the team's monsters lead, then the others by level.
            string grid = LobbyTests.Section(player.Run("tap GUISortPopUp/EXT_FocusSortBtns10", "tap GUISortPopUp/OKButton"), "4000_Inventory");
            Assert.DoesNotContain("GUISortPopUp\n", grid);
            Assert.True(grid.IndexOf("EXT_levelText \"7\"") < grid.IndexOf("EXT_levelText \"1\""));

            // Level, low first (button 11).
            grid = LobbyTests.Section(player.Run("tap SortButton", "tap GUISortPopUp/EXT_FocusSortBtns11", "tap GUISortPopUp/OKButton"), "4000_Inventory");
            Assert.True(grid.IndexOf("EXT_levelText \"1\"") < grid.IndexOf("EXT_levelText \"7\""));
        }

        const string Emblems = "[{\"Index\":1,\"Count\":25},{\"Index\":2,\"Count\":3}]";

        [Fact]
        public void TheEmblemListShowsTheUsersEmblemsAndAnExchangeAsksThenSendsIt()
        {
            // An answer with an error shows that the exchange was sent and its answer read.
            using var server = new GameServerProcess(Answers(("/User/Info.EmblemList", Emblems),
                ("/Emblem/Exchange", "{\"ErrorCode\":1,\"Version\":\"\"}")));
            var player = new PlayerProcess.Session(server);

            string inventory = LobbyTests.Section(player.Run("tap DGViceBtn", "tap EmblemButton"), "4000_Inventory");
            Assert.Contains("EXT_NameText \"Crest of Courage\"\n        EXT_ValeText \"X25\"", inventory);
            Assert.Contains("EXT_NameText \"Crest of Friendship\"\n        EXT_ValeText \"X3\"", inventory);

            // 20 Courage (two steps of integer_value 53, 10 each) for 2 Friendship.
            inventory = LobbyTests.Section(player.Run("tap ExchangeViewButton", "tap EXT_EmblemMaterialItemPrefab#0", "tap EXT_EmblemTargetItemPrefab#1",
                "tap PlusButton", "tap PlusButton"), "4000_Inventory");
            Assert.Contains("EXT_HUD_EmblemTargetItemValue \"2\"\n  EXT_HUD_EmblemMaterialItemValue \"20\"", inventory);

            string screen = player.Run("tap ExchangeButton");
            Assert.Contains("EXT_Text \"Exchange 20 Crest of Courage for 2 Crest of Friendship?\"", screen);
            Assert.Contains("EXT_Text \"An error occurred.\"", player.Run("tap EXT_OKButton"));
        }

        [Fact]
        public void AnExchangeWithNothingChosenOrMoreThanOwnedIsRefused()
        {
            using var server = new GameServerProcess(Answers(("/User/Info.EmblemList", Emblems)));
            var player = new PlayerProcess.Session(server);

            string screen = player.Run("tap DGViceBtn", "tap EmblemButton", "tap ExchangeViewButton", "tap ExchangeButton");
            Assert.Contains("EXT_Text \"Choose the emblem to give.\"", screen);

            // Three Friendship emblems make less than one step of ten: the count stays at none, and nothing is sent.
            screen = player.Run("tap EXT_ConfirmButton", "tap EXT_EmblemMaterialItemPrefab#1", "tap EXT_EmblemTargetItemPrefab#0", "tap PlusButton", "tap ExchangeButton");
            Assert.Contains("EXT_HUD_EmblemMaterialItemValue \"0\"", screen);
            Assert.Contains("EXT_Text \"Choose how many to exchange.\"", screen);
        }

        [Fact]
        public void TheArtifactListFromTheServerShowsTheEquippedOneOnItsTeamSlot()
        {
            // /User/ArtifactInfo: artifact 1 equipped on batch 1 (the team's formation), slot 0; artifact 2 on none.
            using var server = new GameServerProcess(Answers(("/User/ArtifactInfo.ArtifactList", @"[
                {""ArtifactIdx"":501,""ArtifactID"":1,""ArtifactValue"":5,""BatchIndex"":1,""ArtifactSlot"":0},
                {""ArtifactIdx"":502,""ArtifactID"":2,""ArtifactValue"":3,""BatchIndex"":0,""ArtifactSlot"":0}]")));
            var player = new PlayerProcess.Session(server);

            string team = LobbyTests.Section(player.Run("tap DGViceBtn"), "1100_TeamSetting");
            Assert.Contains("EXT_TeamSlot0\n    EXT_LeaderBackground\n    EXT_Icon sprite=Face_Agumon\n    EXT_ArtifactIcon sprite=Icon_Artifact01", team);
            Assert.Contains("EXT_Icon sprite=Face_Gabumon\n    EXT_ArtifactIcon sprite=\n", team);
        }
    }
}
