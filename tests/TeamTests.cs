// The team setting as a player sees it: the DigiVice's formation list (1100_TeamSetting), choosing another
// formation and confirming it (/Team/SettingDraderex), the player's process against the GameServer process.
using System;
using System.IO;
using System.Text.Json.Nodes;
using Game;
using Game.Network;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TeamTests
    {
        /// <summary>stubs/GameServer/answers.json (four formations: batch 1 Arrow on the team, 2 Square, 3 Wall, 4 Wedge), where
        /// /Team/SettingDraderex answers that the server saved the team on batch 4, Gabumon and Agumon swapped.</summary>
        static string Answers()
        {
            // Only the setting's answer is replaced; every other route keeps the stub's answer.
            JsonNode answers = JsonNode.Parse(GameServerProcess.Answers);
            // Batch 4, with slot 0 holding ID 2, slot 1 holding ID 1 and the leader in slot 0:
            // this is the swap the last asserts look for.
            answers["/Team/SettingDraderex"]["ListTeamInfo"] = JsonNode.Parse(
                @"[{""TeamID"":7,""TeamIndex"":0,""BatchIndex"":4,""LeaderSlotIndex"":0,""DictionarySlotDraderex"":{""0"":2,""1"":1}}]");
            return answers.ToJsonString();
        }

        /// <summary>
        /// Cuts the formation screen out of the whole dump, so no other screen's text can match.
        /// </summary>
        static string Team(string screen) { return LobbyTests.Section(screen, "1100_TeamSetting"); }

        [Fact]
        public void ChoosingAnotherFormationPreviewsItAndTheConfirmSendsTheTeamWhoseAnswerIsApplied()
        {
            using var server = new GameServerProcess(Answers());
            var player = new PlayerProcess.Session(server);

            // The list: each formation's name, level and next level's cost; the team's Arrow selected.
            string team = Team(player.Run("tap DGVice_Btn", "tap FormationButton"));
            Assert.Contains("EXT_SelectFormation1\n", team);
            // The expected text carries the dump's newlines and indentation, so any change in its
            // layout breaks the match.
            Assert.Contains("EXT_FormationSelect2\n        level \"1\"\n        cost \"3000\"\n        ForName \"Wall\"", team);

            // Wall previewed: its name and its lines' bonuses.
            team = Team(player.Run("tap EXT_Formation2"));
            Assert.Contains("EXT_SelectFormation2\n", team);
            Assert.Contains("EXT_FormationName \"Wall\"", team);
            Assert.Contains("EXT_FrontLineAttValue \"10%\"\n  EXT_FrontLineDefValue \"0%\"", team);

            Assert.Contains("EXT_Text \"Change to this formation?\"", player.Run("tap EXT_SelectFormationButton"));
            // Confirmed and sent; the answer's team (batch 4) is the one the list shows when it closes.
            team = Team(player.Run("tap EXT_OKButton", "tap FormationButton", "tap FormationButton"));
            Assert.Contains("EXT_FormationName \"Wedge\"", team);
            Assert.Contains("EXT_FormationIcon sprite=Icon_Formation03", team);
            Assert.Contains("EXT_TeamSlot0\n    EXT_LeaderBackground\n    EXT_Icon sprite=Face_Gabumon", team);
        }

        [Fact]
        public void AMonsterPlacedOnTheTeamStaysThereAfterTheTeamScreenCloses()
        {
            // Patamon (ID 9) placed in the fourth slot; the answer saves the team, so closing the screen keeps it for the starter.
            JsonNode answers = JsonNode.Parse(GameServerProcess.Answers);
            // Patamon must be owned before it can be picked from the inventory's grid.
            answers["/Draderex/DraderexInfo"]["ListDraderex"].AsArray().Add(JsonNode.Parse(
                @"{""DraderexID"":9,""DraderexIndex"":1006,""Level"":1,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1}"));
            using var server = new GameServerProcess(answers.ToJsonString());
            string starter = LobbyTests.Section(new PlayerProcess.Session(server).Run("tap DGVice_Btn", "tap EXT_DispositionButton",
                "tap 4000_Inventory/EXT_parentGrid/0002", "tap EXT_CharacterSettingButton3/EXT_PositionSelectButton", "tap EXT_PosModifyOKButton",
                "tap 540_HideTeamSetting", "tap AdvStart_Btn", "tap EXT_ButtonPanel/EXT_SectionButtonPrefab", "tap GUIStageZone/EXT_StagePrefab#0"), "GUIStarterStage");
            Assert.Contains("EXT_TeamSlot3\n    EXT_Bakcground\n    EXT_Icon sprite=Face_Patamon", starter);
        }

        [Fact]
        public void TheDraderexAnswerGivesTheTeamItsIDForItsNextSetting()
        {
            FrameworkTests.StartedGame();
            // The handler is called directly, without a server. Its answer's TeamID 9 must land on
            // the common team at index 0.
            GameObject.Find("HttpObject").GetComponent<DraderexPacket>().OnDraderexInfo(GameUtil.JsonDeserialize<Share.Packet.StoC.DraderexInfo>(
                @"{ ""ErrorCode"": 0, ""ListTeam"": [{ ""TeamID"": 9, ""TeamIndex"": 0, ""BatchIndex"": 1 }] }"));
            Assert.Equal(9, IManager<UserManager>.Instance.Get<Game.User.Team>().GetTeam(Game.Lobby.eTeamUseType.TS_COMMON, 0).TeamID);
        }

        [Fact]
        public void APreviewedFormationThatIsNotConfirmedLeavesTheTeamOnItsOwn()
        {
            using var server = new GameServerProcess(Answers());
            var player = new PlayerProcess.Session(server);

            // Cancel on the confirm dialog, then the list reopened: the team keeps Arrow and its
            // 5% front-line attack, not Wall's 10%.
            string team = Team(player.Run("tap DGVice_Btn", "tap FormationButton", "tap EXT_Formation2", "tap EXT_SelectFormationButton",
                "tap EXT_CancelButton", "tap FormationButton"));
            Assert.Contains("EXT_FormationName \"Arrow\"", team);
            Assert.Contains("EXT_FrontLineAttValue \"5%\"", team);
        }
    }
}
