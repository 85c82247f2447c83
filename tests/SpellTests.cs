// A spell in a stage battle: the game panel's spell button opens the spell window, a learned spell waits out
// its turns (GameFlow's turns), then the player readies it and the next turn casts it, and it cools down again.
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Tests
{
    public class SpellTests
    {
        /// <summary>Stage 10103 open (10102 cleared), against its first wave, a level-16 Gabumon, with one level-20 Gabumon:
        /// a battle of several turns. The player's rank 3 has learned the attack, defense and critical spells.</summary>
        static string Answers()
        {
            JsonNode answers = JsonNode.Parse(GameServerProcess.Answers);
            // Clearing 10102 opens 10103, the stage that InBattle starts.
            answers["/User/BattleStatus"]["ListStage"].AsArray().Add(JsonNode.Parse(@"{""StageIndex"":10102,""isClearCondition1"":true,""isClearCondition2"":false}"));
            answers["/Draderex/DraderexInfo"]["ListDraderex"][1]["Level"] = 20;
            answers["/Draderex/DraderexInfo"]["ListTeam"][0]["DictionarySlotDraderex"] = JsonNode.Parse(@"{""0"":2}");
            // ??= adds the answer only when the file has none, so an existing /Push/Remove entry
            // is kept.
            answers["/Push/Remove"] ??= JsonNode.Parse(@"{""ErrorCode"":0,""Version"":""""}");
            return answers.ToJsonString();
        }

        static PlayerProcess.Session InBattle(GameServerProcess server)
        {
            var player = new PlayerProcess.Session(server);
            // Run here only sets the script up to the battle. The tests' own Run calls replay it
            // from the title each time.
            player.Run("tap AdvStart_Btn", "tap EXT_ButtonPanel/EXT_SectionButtonPrefab", "tap GUIStageZone/EXT_StagePrefab#2", "tap StartBtn");
            return player;
        }

        static string Spell(string screen, string button)
        {
            screen = screen.Replace("\r", "");
            // The slice starts after the spell window's header, so a button of the same name
            // elsewhere on the screen is not matched.
            int at = screen.IndexOf("8800_Spell\n");
            Assert.True(at >= 0, "the spell window is shown");
            // The two leading spaces match the button's own line and not a longer name that merely
            // contains it.
            at = screen.IndexOf("  " + button, at);
            Assert.True(at >= 0, button);
            // The slice ends at the button's EXT_SpellSprite line. If none follows, IndexOf gives
            // -1 and Substring throws.
            return screen.Substring(at, screen.IndexOf("EXT_SpellSprite", at) - at);
        }

        [Fact]
        public void ASpellReadyAfterItsTurnsIsCastOnTheNextTurnAndCoolsDownAgain()
        {
            using var server = new GameServerProcess(Answers());
            var player = InBattle(server);
            string opened = player.Run("tap EXT_StageModeHUD/EXT_SpellButton");
            Assert.Contains("EXT_TurnText \"3\"", Spell(opened, "EXT_AttackSpell"));   // Spell row 1: 3 turns
            Assert.Contains("EXT_LevelText \"LV. 4\"", Spell(opened, "EXT_HealSpell [button disabled]"));   // not learned at rank 3

            // 2000 frames let the attack spell's 3 turns pass in the battle.
            string ready = player.Run("frames 2000", "tap EXT_AttackSpell").Replace("\r", "");
            Assert.Contains("EXT_TurnText \"\"", Spell(ready, "EXT_AttackSpell"));
            Assert.Contains("EXT_NeedMoneyLabel \"100\"\n  EXT_SelectName \"Attack Spell\"", ready);

            string cast = player.Run("tap EXT_SpellUseButton", "frames 800");
            // Turns may already have passed after the cast, so 1 to 3 is accepted.
            Assert.Matches("EXT_TurnText \"[1-3]\"", Spell(cast, "EXT_AttackSpell"));   // cast: its turns start again
        }

        [Fact]
        public void ASpellStillCoolingDownCannotBeUsedAndKeepsCountingItsTurns()
        {
            using var server = new GameServerProcess(Answers());
            var player = InBattle(server);
            string chosen = player.Run("tap EXT_StageModeHUD/EXT_SpellButton", "tap EXT_AttackSpell", "tap EXT_SpellUseButton").Replace("\r", "");
            Assert.Contains("EXT_SpellUseButton [button disabled]", chosen);

            string later = player.Run("frames 500");
            // 500 frames pass at least one turn, so the count has moved below 3 but has not
            // reached zero.
            Assert.Matches("EXT_TurnText \"[12]\"", Spell(later, "EXT_AttackSpell"));   // turns on, nothing cast
        }
    }
}
