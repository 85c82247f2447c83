// The stage battle's flow as a player sees it: a wave's scene dialogue (the Wave table's DialogueStartIndex,
// LogicWorld -> ModeFunction.ShowSceneDialogue -> SceneDialogue) holds the wave until the player taps it away.
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Tests
{
    public class BattleFlowTests
    {
        /// <summary>
        /// The shared answers, with /Push/Remove answered by ErrorCode 0 and an empty Version. ??=
        /// keeps any answer the file already holds for that URL.
        /// </summary>
        static string Answers()
        {
            JsonNode answers = JsonNode.Parse(GameServerProcess.Answers);
            answers["/Push/Remove"] ??= JsonNode.Parse(@"{""ErrorCode"":0,""Version"":""""}");
            return answers.ToJsonString();
        }

        [Fact]
        public void AStagesFirstWaveOpensWithItsSceneDialogueAndGoesOnOnlyAfterTheTap()
        {
            // Stage 10101 (cleared, the zone's first) starts with Wave 3, whose DialogueStartIndex is SceneDialogue 100.
            using var server = new GameServerProcess(Answers());
            var player = new PlayerProcess.Session(server);
            // After 1500 frames the dialogue is still up, so everything up to here is the wave
            // while it waits for the tap.
            string held = player.Run("tap AdvStart_Btn", "tap EXT_ButtonPanel/EXT_SectionButtonPrefab", "tap GUIStageZone/EXT_StagePrefab#0",
                "tap StartBtn", "frames 1500").Replace("\r", "");
            Assert.Contains("EXT_Text \"Tamer! The Native Forest's monsters are coming.\"\n      EXT_Name \"Gomamon\"", held);
            Assert.DoesNotContain("EXT_GetMoney", held);   // the wave waits: the result window stays hidden
            Assert.DoesNotContain("EXT_PVPTImeLimitLabel", held);   // a stage battle shows no PvP parts

            // The same session goes on from the held dialogue. One tap closes it, AutoButton plays
            // on, and 20000 frames let the battle reach /Stage/End.
            string after = player.Run("tap GUISceneDialogue/Touch", "tap AutoButton", "frames 20000").Replace("\r", "");
            Assert.DoesNotContain("monsters are coming", after);
            Assert.Contains("EXT_GetMoney \"150\"", after);   // the battle ran to its end (/Stage/End)
        }

        [Fact]
        public void AStrongerTeamWinsTheStageForItsTurnsAreNotAllTakenByTheEnemysSkills()
        {
            // Gabumon Lv10 and Agumon Lv4 against stage 10101's level-1 waves: a used skill waits its TurnCount in the battle's
            // turns, so the enemy's skills no longer win every pick (GameProcess.PlayerSelect) and the team gets its turns.
            JsonNode answers = JsonNode.Parse(Answers());
            // The first two entries of the answers' ListDraderex, raised above the stage's level-1
            // waves. The rest of the answers stays as the file gives it.
            answers["/Draderex/DraderexInfo"]["ListDraderex"][0]["Level"] = 4;
            answers["/Draderex/DraderexInfo"]["ListDraderex"][1]["Level"] = 10;
            using var server = new GameServerProcess(answers.ToJsonString());
            string result = new PlayerProcess.Session(server).Run("tap AdvStart_Btn", "tap EXT_ButtonPanel/EXT_SectionButtonPrefab",
                "tap GUIStageZone/EXT_StagePrefab#0", "tap StartBtn", "frames 1500", "tap GUISceneDialogue/Touch", "tap AutoButton", "frames 12000");
            // Only this check needs "\r" removed, since only it spans a line break.
            Assert.Contains("EXT_NextButton [button]\n", result.Replace("\r", ""));   // won: a lost stage disables Next
            Assert.Contains("EXT_GetMoney \"150\"", result);   // ended (/Stage/End)
        }

        [Fact]
        public void TwoBattlesInOneRunBothPlayToTheirResult()
        {
            // The result's Retry goes back to the stage starter; the second battle starts from its own stage's logic.
            using var server = new GameServerProcess(Answers());
            // One Run holds both battles: Retry leads back to StartBtn, which starts the second.
            string second = new PlayerProcess.Session(server).Run("tap AdvStart_Btn", "tap EXT_ButtonPanel/EXT_SectionButtonPrefab",
                "tap GUIStageZone/EXT_StagePrefab#1", "tap StartBtn", "tap AutoButton", "frames 8000", "tap EXT_RetryButton", "tap StartBtn", "frames 8000");
            Assert.Contains("EXT_GetMoney \"150\"", second);   // the second battle's /Stage/End
        }

        [Fact]
        public void AWavesDialogueThatTheTableDoesNotHoldLetsTheWaveGoOnAtOnce()
        {
            // Starts the tables in this process, which CreateDialogue reads.
            FrameworkTests.StartedGame();
            // Pins that Wave 3 does hold dialogue 100, so 99999 below is a different index from
            // the one the stage uses.
            Assert.Equal(100, Game.Table.Manager.Get<Game.Table.Wave>(3).DialogueStartIndex);
            bool goesOn = false;
            // The callback has already run when CreateDialogue returns, so the wave goes on in the
            // same call.
            new Game.Battle.SceneDialogue().CreateDialogue(99999, () => goesOn = true, "Tamer");
            Assert.True(goesOn);
        }
    }
}
