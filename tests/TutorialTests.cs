// The tutorial (issue 7) as a new player sees it: the login answer's TutorialStep picks the scene, the lobby's
// tutorial talks, then points its arrow at the Digivice, whose tap opens the monsters and the next talk; the first battle.
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        static string Answers(int step) => GameServerProcess.Answers
            .Replace("\"TutorialStep\": 7", "\"TutorialStep\": " + step);

        static string Lobby(string screens) => screens.Substring(screens.LastIndexOf("\nLobby\n", StringComparison.Ordinal));

        [Fact]
        public void AfterTheTutorialMapTheLobbyPointsAtTheDigivice()
        {
            using var server = new GameServerProcess(Answers(2));
            string screens = PlayerProcess.Run(server, PlayerProcess.TitleToLobby
                + "tap Touch\nframes 90\ntap Touch\nframes 90\ntap Touch\ntap Touch\nframes 120\nshow\ntap Touch\ntap Touch\nshow\ntap DGVice_Btn\nshow\ntap Touch\nshow\n");
            string[] shows = screens.Split("\nGameManager\n");
            Assert.Contains("EXT_Text \"Welcome to the village Tamer. Your monsters need you.\"", shows[^4]);
            // The talk over, the stencil box frames the Digivice with its arrow.
            Assert.Contains("1000000_TutorialStencilBox\n  stencilTexture0", shows[^3]);
            Assert.Contains("  arrowObject\n", shows[^3]);
            // Its tap opens the monsters and names the one chosen for the first power-up.
            Assert.Contains("4000_Inventory", shows[^2]);
            Assert.Contains("EXT_Text \"These are your monsters. Tap Agumon to make it stronger.\"", Lobby(shows[^2]));
            Assert.DoesNotContain("  arrowObject\n", shows[^2]);
            // That talk over, the arrow frames the monster's slot.
            Assert.Contains("  arrowObject\n", shows[^1]);
        }

        [Fact]
        public void APlayerPastTheTutorialMapGoesStraightToTheLobbysTutorial()
        {
            // TutorialStep 1 (the tutorial scene done): no tutorial map, the lobby's tutorial talk at once.
            using var server = new GameServerProcess(Answers(1));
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
            string[] shows = screens.Split("\nGameManager\n");
            Assert.Contains("  EXT_StagePrefab [button]\n    EXT_NameLabel \"Native Forest\"\n    EXT_New\nGUICyberworldFront", shows[^5]);
            Assert.Contains("  arrowObject\n", shows[^5]);
            Assert.Contains("  StartBtn [button]\n", shows[^4]);
            Assert.Contains("  arrowObject\n", shows[^4]);
            // The wave's talk (60), then the arrow on the skill button holds the battle until its tap.
            Assert.Contains("EXT_Text \"Tamer! Tap your monster's skill to strike the enemy.\"", shows[^3]);
            Assert.Contains("  arrowObject\n", shows[^2]);
            Assert.Contains("ENEMY_0_1002", shows[^2]);
            Assert.Contains("      UpButton [button]\n", shows[^2]);
            // The skill used, the battle goes on to its end and result.
            Assert.DoesNotContain("  arrowObject\n", shows[^1]);
            Assert.DoesNotContain("ENEMY_0_1002", shows[^1]);
            Assert.Contains("EXT_GetMoney \"150\"", shows[^1]);
        }
    }
}
