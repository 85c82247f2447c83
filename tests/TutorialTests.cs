// The tutorial as a new player sees it: the login answer's TutorialStep picks the scene, the lobby's
// tutorial talks, then points its arrow at the Digivice, whose tap opens the monsters and the next talk; the first battle;
// the whole tutorial from its map to its end, each step saved with /Tutorial/SetStep; no arrow for a player past it.
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        /// <summary>
        /// Works only while the stub holds exactly "TutorialStep": 7 with that spacing; otherwise
        /// the step stays 7.
        /// </summary>
        static string Answers(int step) => GameServerProcess.Answers
            .Replace("\"TutorialStep\": 7", "\"TutorialStep\": " + step);

        /// <summary>
        /// Substring(-1) throws when no lobby was shown, so the test fails at this point.
        /// </summary>
        static string Lobby(string screens) => screens.Substring(screens.LastIndexOf("\nLobby\n", StringComparison.Ordinal));

        [Fact]
        public void AfterTheTutorialMapTheLobbyPointsAtTheDigivice()
        {
            using var server = new GameServerProcess(Answers(2));
            string screens = PlayerProcess.Run(server, PlayerProcess.TitleToLobby
                + "tap Touch\nframes 90\ntap Touch\nframes 90\ntap Touch\ntap Touch\nframes 120\nshow\ntap Touch\ntap Touch\nshow\ntap DGVice_Btn\nshow\ntap Touch\nshow\n");
            // Each show's dump starts at the GameManager heading. There are four shows here, so
            // shows[^4] is the first and shows[^1] the last.
            string[] shows = screens.Split("\nGameManager\n");
            Assert.Contains("EXT_Text \"Welcome to the village Tamer. Your monsters need you.\"", shows[^4]);
            // The talk over, the stencil box frames the Digivice with its arrow.
            Assert.Contains("1000000_TutorialStencilBox\n  stencilTexture0", shows[^3]);
            Assert.Contains("  arrowObject\n", shows[^3]);
            // Its tap opens the monsters and names the one chosen for the first power-up.
            Assert.Contains("4000_Inventory", shows[^2]);
            // Lobby() narrows the check to the last lobby section of that show.
            Assert.Contains("EXT_Text \"These are your monsters. Tap Agumon to make it stronger.\"", Lobby(shows[^2]));
            Assert.DoesNotContain("  arrowObject\n", shows[^2]);
            // That talk over, the arrow frames the monster's slot.
            Assert.Contains("  arrowObject\n", shows[^1]);
        }

        /// <summary>A new player's answers: Kuramon (ID 9) to compose into Agumon, which the compose takes to level 20, an
        /// Agumon (ID 10) for the evolution into Greymon, and Patamon (ID 11) from the tutorial's egg.</summary>
        static string NewPlayersAnswers()
        {
            // Step 2 starts the player at the tutorial map.
            JsonNode answers = JsonNode.Parse(Answers(2));
            JsonArray monsters = answers["/Draderex/DraderexInfo"]["ListDraderex"].AsArray();
            monsters.Add(JsonNode.Parse(@"{""DraderexID"":9,""DraderexIndex"":1005,""Level"":1,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1}"));
            monsters.Add(JsonNode.Parse(@"{""DraderexID"":10,""DraderexIndex"":1001,""Level"":1,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1}"));
            // UseDraderexID lists what is consumed: the compose uses ID 9, and the evolution's
            // five places hold ID 10 followed by zeros.
            answers["/Mix/Draderex"] = JsonNode.Parse(@"{""ErrorCode"":0,""DraderexID"":1,""Level"":20,""Experience"":0,""UseDraderexID"":[9],""Money"":9000}");
            answers["/Evolution/DraderexUpgrade"] = JsonNode.Parse(@"{""ErrorCode"":0,""DraderexID"":1,""DraderexIndex"":1003,""Level"":1,""UseDraderexID"":[10,0,0,0,0],""Money"":8000}");
            // The egg's answer gives ID 11, the Patamon that is later placed in slot 3.
            answers["/Tutorial/Gacha"] = JsonNode.Parse(@"{""ErrorCode"":0,""ListDraderex"":[{""DraderexID"":11,""DraderexIndex"":1006,""Level"":5,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1}]}");
            return answers.ToJsonString();
        }

        [Fact]
        public void ANewPlayersTutorialRunsFromItsMapToItsEndSavingEachStep()
        {
            // Each talk after a saved step comes only with /Tutorial/SetStep's answer; the arrow leads each tap.
            using var server = new GameServerProcess(NewPlayersAnswers());
            string screens = PlayerProcess.Run(server, PlayerProcess.TitleToLobby
                + "tap Touch\nframes 90\ntap Touch\nframes 90\ntap Touch\ntap Touch\nframes 120\ntap Touch\ntap Touch\ntap DGVice_Btn\ntap Touch\n"
                + "tap 0001\ntap 5010_Mix\ntap Touch\ntap item\ntap 3113_ComposeBtn\nframes 300\nshow\ntap Touch\n"
                + "tap 5010_Evolution\ntap Touch\ntap 4090_IconFrame\ntap EXT_UIDraderexSelectUI/EXT_parentGrid/EXT_ItemPrefab\ntap 3010_EvolutionButton\nframes 300\nshow\n"
                + "tap Touch\ntap 7010_CompleteButton\ntap 540_HideDraderexDetail\nshow\ntap 540_HideTeamSetting\ntap Shop_Btn\ntap Touch\nshow\n"
                + "tap GUIBaseProduct\ntap EXT_OKButton\ntap EXT_UIEggHatchAnimation\ntap EXT_OKButton\ntap EXT_UIEggHatchAnimation\ntap EXT_CancelButton\ntap Touch\n"
                + "tap 4910_Hide\ntap DGVice_Btn\ntap Touch\ntap 0002\ntap 5010_DraderexSelectButton\ntap \"1120_CharacterSettingButton 3/EXT_PositionSelectButton\"\nshow\n"
                + "tap Touch\ntap 540_HideTeamSetting\ntap Touch\ntap AdvStart_Btn\ntap EXT_SectionButtonPrefab\ntap GUIStageZone/EXT_StagePrefab#3\ntap StartBtn\n"
                + "frames 1500\ntap Touch\nframes 300\ntap UpButton\nframes 3000\nshow\ntap Touch\nshow\ntap D_LobbyButton\nframes 300\nshow\n");
            // There are eight shows, so shows[^8] is the dump after the compose and shows[^1] the
            // one back in the lobby.
            string[] shows = screens.Split("\nGameManager\n");
            Assert.Contains("EXT_Text \"Agumon grew stronger! Now tap Evolution.\"", shows[^8]);   // the compose saved step 4
            Assert.Contains("EXT_Text \"Your monster has evolved! Tap Complete, then go back to the village.\"", shows[^7]);   // step 5
            // The detail closed, the arrow is on the team's close button; then the shop's free egg.
            Assert.Contains("  540_HideTeamSetting [button]\n", shows[^6]);
            Assert.Contains("  arrowObject\n", shows[^6]);
            Assert.Contains("      EXT_TitleText \"Free egg\"", shows[^5]);
            // The egg's Patamon, hatched again and then taken, goes to the team's fourth place: step 3.
            Assert.Contains("EXT_TeamSlot3\n    EXT_Bakcground\n    EXT_Icon sprite=Face_Patamon", shows[^4]);
            Assert.Contains("EXT_Text \"Your team is ready Tamer. Let's", shows[^4]);
            // The first battle won, the tutorial's end is saved (step 7): its talk, then the arrow on the lobby button.
            Assert.Contains("EXT_Text \"Well done Tamer! Your first battle is won. Tap Lobby to return to the village.\"", shows[^3]);
            Assert.DoesNotContain("  arrowObject\n", shows[^3]);
            Assert.Contains("      D_LobbyButton [button]\n", shows[^2]);
            Assert.Contains("  arrowObject\n", shows[^2]);
            Assert.Contains("GUIMainLobby", shows[^1]);
            Assert.DoesNotContain("  arrowObject\n", shows[^1]);
        }

        [Fact]
        public void APlayerPastTheTutorialSeesNoArrow()
        {
            using var server = new GameServerProcess(Answers(7));
            string screen = PlayerProcess.Run(server, PlayerProcess.TitleToLobby + "show\n");
            Assert.Contains("1000000_TutorialStencilBox\n", screen);
            // Past the tutorial the stencil box is still built, but without its texture or arrow.
            Assert.DoesNotContain("stencilTexture0", screen);
            Assert.DoesNotContain("  arrowObject\n", screen);
        }

        [Fact]
        public void APlayerPastTheTutorialMapGoesStraightToTheLobbysTutorial()
        {
            // TutorialStep 1 (the tutorial scene done): no tutorial map, the lobby's tutorial talk at once.
            using var server = new GameServerProcess(Answers(1));
            // One show: the lobby reached straight after the title.
            string screens = PlayerProcess.Run(server, PlayerProcess.TitleToLobby + "show\n");
            Assert.DoesNotContain("You are in the Digital World.", screens);
            Assert.Contains("EXT_Text \"Welcome to the village Tamer. Your monsters need you.\"", Lobby(screens));
        }

        [Fact]
        public void ATeamSetPlayerIsLedToTheFirstBattlesZone()
        {
            // TutorialStep 3 (the team set): the talk of the first battle, then Adventure opens the world at its new zone.
            using var server = new GameServerProcess(Answers(3));
            string screens = PlayerProcess.Run(server, PlayerProcess.TitleToLobby + "show\ntap Touch\ntap AdvStart_Btn\nshow\n");
            // Two shows: shows[^2] holds the lobby's talk and shows[^1] the world after Adventure.
            string[] shows = screens.Split("\nGameManager\n");
            Assert.Contains("EXT_Text \"Your team is ready Tamer. Tap Adventure to start your first battle.\"", Lobby(shows[^2]));
            Assert.Contains("  arrowObject\n", shows[^1]);
            Assert.Contains("    EXT_SectionButtonPrefab [button]\n      NewZoneIcon", shows[^1]);
        }

        [Fact]
        public void TheFirstBattleStopsAtItsTalkUntilTheSkillIsUsedThenRunsToItsResult()
        {
            // The zone shows the tutorial stage (199999) with the arrow; it opens the starter, whose start begins the battle.
            using var server = new GameServerProcess(Answers(3));
            string screens = PlayerProcess.Run(server, PlayerProcess.TitleToLobby + "tap Touch\ntap AdvStart_Btn\ntap EXT_SectionButtonPrefab\nshow\n"
                + "tap GUIStageZone/EXT_StagePrefab#3\nshow\ntap StartBtn\nframes 1500\nshow\ntap Touch\nframes 300\nshow\ntap UpButton\nframes 10000\nshow\n");
            // Five shows, in order: the zone, the starter, the wave's talk, the held battle and
            // the result.
            string[] shows = screens.Split("\nGameManager\n");
            Assert.Contains("  EXT_StagePrefab [button]\n    EXT_NameLabel \"Native Forest\"\n    EXT_New\nGUICyberworldFront", shows[^5]);
            Assert.Contains("  arrowObject\n", shows[^5]);
            Assert.Contains("  StartBtn [button]\n", shows[^4]);
            Assert.Contains("  arrowObject\n", shows[^4]);
            // The wave's talk (60), then the arrow on the skill button holds the battle until its tap.
            Assert.Contains("EXT_Text \"Tamer! Tap your monster's skill to strike the enemy.\"", shows[^3]);
            Assert.Contains("  arrowObject\n", shows[^2]);
            // The enemy is in the dump while the battle is held and gone from it after the skill,
            // showing that the battle ran on.
            Assert.Contains("ENEMY_0_1002", shows[^2]);
            Assert.Contains("      UpButton [button]\n", shows[^2]);
            // The skill used, the battle goes on to its end and result.
            Assert.DoesNotContain("  arrowObject\n", shows[^1]);
            Assert.DoesNotContain("ENEMY_0_1002", shows[^1]);
            Assert.Contains("EXT_GetMoney \"150\"", shows[^1]);
        }
    }
}
