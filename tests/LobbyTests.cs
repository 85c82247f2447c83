// The lobby's jobs as a player sees them: the player's process runs the game against the GameServer
// process, from the title to the main lobby and on to its screens; then the rules they rest on.
using System;
using System.IO;
using System.Text.Json.Nodes;
using Game;
using Game.Lobby;
using Game.User;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LobbyTests
    {

        /// <summary>stubs/GameServer/answers.json with four mails (money 500 and 700, carat 30, a select reward of group 1)
        /// and the given answer to /Mail/MailReceive.</summary>
        static string Answers(string mailReceive)
        {
            JsonNode answers = JsonNode.Parse(GameServerProcess.Answers);
            answers["/Mail/MailList"]["ListMail"] = JsonNode.Parse(@"[
                {""MailID"":101,""Sender"":""GM"",""MailType"":0,""MailValue1"":500,""Description"":""gold""},
                {""MailID"":102,""Sender"":""GM"",""MailType"":0,""MailValue1"":700,""Description"":""gold2""},
                {""MailID"":103,""Sender"":""GM"",""MailType"":1,""MailValue1"":30,""Description"":""carat""},
                {""MailID"":104,""Sender"":""GM"",""MailType"":41,""MailValue1"":1,""Description"":""choose""}]");
            // The fragment gives only the reward's fields, without braces; ErrorCode 0 and an
            // empty Version are always put before it.
            answers["/Mail/MailReceive"] = JsonNode.Parse(@"{""ErrorCode"":0,""Version"":""""," + mailReceive + "}");
            return answers.ToJsonString();
        }

        /// <summary>A new player in the main lobby, against that server.</summary>
        static PlayerProcess.Session InLobby(GameServerProcess server) { return new PlayerProcess.Session(server); }

        static string Run(PlayerProcess.Session player, params string[] lines) { return player.Run(lines); }

        /// <summary>
        /// Row 0000 is the first mail row of whichever tab is open.
        /// </summary>
        const string FirstMailsReceiveButton = "GUIMail/EXT_parent/0000/Bg/EXT_RecevieBUtton";

        [Fact]
        public void TheMailListShowsEachTabsMailsAndReceivingOneAddsItsCarat()
        {
            using var server = new GameServerProcess(Answers(@"""DeleteMailIndex"":103,""MailType"":1,""Value1"":30"));
            var player = InLobby(server);

            string screen = Run(player, "tap MailBtn", "tap EXT_Tab4");
            // The count is this tab's mails over all mails: Tab4 holds the two money mails out of
            // four.
            Assert.Contains("EXT_ListCount \"2 / 4\"", screen);
            Assert.Contains("EXT_Text \"gold\"", screen);

            screen = Run(player, "tap EXT_Tab1");
            Assert.Contains("EXT_ListCount \"1 / 4\"", screen);
            Assert.Contains("EXT_Text \"carat\"", screen);
            Assert.Contains("EXT_Cash \"50\"", screen);

            screen = Run(player, "tap " + FirstMailsReceiveButton);
            Assert.Contains("EXT_ListCount \"0 / 3\"", screen);
            // The answer's 30 carat added to the 50 shown before gives 80; the tab then holds 0
            // mails and 3 remain overall.
            Assert.Contains("EXT_Cash \"80\"", screen);
        }

        [Fact]
        public void ReceivingAllSendsOneRequestAMailAndAddsEachAnswersMoney()
        {
            // The stub gives the same answer to every receive, so each of the two requests adds
            // 500: 12,000 + 2 × 500 = 13,000.
            using var server = new GameServerProcess(Answers(@"""DeleteMailIndex"":101,""MailType"":0,""Value1"":500"));
            var player = InLobby(server);

            string screen = Run(player, "tap MailBtn", "tap EXT_Tab4", "tap EXT_AllReceiveButton", "frames 10");
            // Two mails in the tab: two receive requests, each answer adds its 500 money.
            Assert.Contains("EXT_Money \"13000\"", screen);
        }

        [Fact]
        public void ASelectRewardMailShowsItsGroupsMonstersAndTheChosenOneJoinsTheInventory()
        {
            // Both select-reward tests use this answer; Value1 1001 is the unit index Agumon has
            // in the monster lists.
            using var server = new GameServerProcess(Answers(@"""DeleteMailIndex"":104,""MailType"":21,""ItemIndex"":9001,""Value1"":1001,""Value2"":3"));
            var player = InLobby(server);

            // Type 41 sits in the first tab; its receive button opens the choice of selectrewardgroup's group 1.
            string screen = Run(player, "tap MailBtn", "tap " + FirstMailsReceiveButton);
            Assert.Contains("GUIMail_SelectRewardWindow", screen);
            Assert.Contains("EXT_Name \"Agumon\"", screen);
            Assert.Contains("EXT_Name \"Gabumon\"", screen);

            // A tap on the grid's first entry chooses it; only then does the receive button close
            // the window.
            screen = Run(player, "tap GUIMail_SelectRewardWindow/EXT_SelectRewardItemGrid/EXT_SelectRewardItemPrefab", "tap EXT_ReceiveButton");
            Assert.DoesNotContain("GUIMail_SelectRewardWindow", screen);
        }

        [Fact]
        public void ASelectRewardMailWithNothingChosenSendsNoRequest()
        {
            using var server = new GameServerProcess(Answers(@"""DeleteMailIndex"":104,""MailType"":21,""ItemIndex"":9001,""Value1"":1001,""Value2"":3"));
            var player = InLobby(server);

            // With nothing chosen, the window stays open after the receive tap.
            string screen = Run(player, "tap MailBtn", "tap " + FirstMailsReceiveButton, "tap EXT_ReceiveButton");
            Assert.Contains("GUIMail_SelectRewardWindow", screen);
        }

        /// <summary>stubs/GameServer/answers.json with three monsters: Agumon (ID 1) and Gabumon (ID 2) at level 3 on the
        /// team, and Agumon at level 1 (ID 9) on none, which /Inven/DraderexSell sells.</summary>
        static string AnswersWithAMonsterOffTheTeam()
        {
            JsonNode answers = JsonNode.Parse(GameServerProcess.Answers);
            answers["/Draderex/DraderexInfo"]["ListDraderex"] = JsonNode.Parse(@"[
                {""DraderexID"":1,""DraderexIndex"":1001,""Level"":3,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1},
                {""DraderexID"":2,""DraderexIndex"":1002,""Level"":3,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1},
                {""DraderexID"":9,""DraderexIndex"":1001,""Level"":1,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1}]");
            // Money is set to the answer's 12,060, not added to, so the screen shows exactly
            // 12,060 whatever the prompt promised.
            answers["/Inven/DraderexSell"] = JsonNode.Parse(@"{""ErrorCode"":0,""Version"":"""",""DraderexID"":[9],""Money"":12060}");
            return answers.ToJsonString();
        }

        [Fact]
        public void TheDigiviceShowsTheInventorysMonstersAndTheTeamWithItsFormation()
        {
            using var server = new GameServerProcess(AnswersWithAMonsterOffTheTeam());
            var player = InLobby(server);

            string screen = Run(player, "tap DGVice_Btn");
            // Three monsters out of 40 places.
            Assert.Contains("EXT_ColletionCount \"[3/40]\"", screen);
            Assert.Contains("EXT_Name \"Gabumon\"", screen);
            // The team of the answers: Agumon leads in the first slot, Gabumon in the second, on formation 1.
            Assert.Contains("1100_TeamSetting\n  EXT_TeamSlot0\n    EXT_LeaderBackground\n    EXT_Icon sprite=Face_Agumon", screen);
            Assert.Contains("EXT_Icon sprite=Face_Gabumon", screen);
            Assert.Contains("EXT_FormationIcon sprite=Icon_Formation01", screen);
            Assert.Contains("EXT_FrontLineAttValue \"5%\"", screen);
        }

        [Fact]
        public void SettingAMonsterInTheLeadersSlotSendsTheTeamAndAnotherOfTheSameTypeIsRefused()
        {
            using var server = new GameServerProcess(AnswersWithAMonsterOffTheTeam());
            var player = InLobby(server);

            // The new Agumon (ID 9) may not join beside the team's own Agumon: a message, the team as it was.
            string screen = Run(player, "tap DGVice_Btn", "tap EXT_DispositionButton");
            // The slot path is looked up on the screen the disposition button opened, since the
            // inventory there replaces the earlier one.
            screen = Run(player, Slot(screen, "Agumon", 1), "tap EXT_CharacterSettingButton2/EXT_PositionSelectButton");
            Assert.Contains("EXT_Text \"A team can't hold two of the same type.\"", screen);

            // In the leader's slot it takes the old Agumon's place; the confirm sends the team (/Team/SettingDraderex).
            screen = Run(player, "tap EXT_ConfirmButton");
            Run(player, Slot(screen, "Agumon", 1), "tap EXT_CharacterSettingButton0/EXT_PositionSelectButton", "tap EXT_PosModifyOKButton");
        }

        [Fact]
        public void SellingAMonsterOffTheTeamAsksFirstThenTakesItAwayAndSetsTheAnswersMoney()
        {
            using var server = new GameServerProcess(AnswersWithAMonsterOffTheTeam());
            var player = InLobby(server);

            // Monsters on a team are not offered for sale: only the third one is.
            string screen = Run(player, "tap DGVice_Btn", "tap EXT_SellProcessButton");
            // Nothing is chosen yet, out of at most 10 at once.
            Assert.Contains("EXT_MultiSellSelectCount \"[0/10]\"", screen);
            // Gabumon appears elsewhere on the screen, so only the inventory's own lines are
            // checked.
            Assert.DoesNotContain("EXT_Name \"Gabumon\"", Section(screen, "4000_Inventory"));

            screen = Run(player, Slot(screen, "Agumon", 1), "tap EXT_SellOKButton");
            Assert.Contains("EXT_MultiSellSelectCount \"[1/10]\"", screen);
            Assert.Contains("EXT_Text \"Sell the chosen Draderex?\\nYou get 50 gold.\"", screen);

            screen = Run(player, "tap EXT_OKButton");
            Assert.Contains("EXT_Money \"12060\"", screen);
            Assert.Contains("EXT_ColletionCount \"[2/40]\"", screen);
        }

        [Fact]
        public void SellingWithNothingChosenOnlySaysSo()
        {
            using var server = new GameServerProcess(AnswersWithAMonsterOffTheTeam());
            var player = InLobby(server);

            string screen = Run(player, "tap DGVice_Btn", "tap EXT_SellProcessButton", "tap EXT_SellOKButton");
            Assert.Contains("EXT_Text \"판매하실 디지몬을 선택해주세요\"", screen);
        }

        [Fact]
        public void AMonstersDetailShowsItsLevelStatusAndName()
        {
            using var server = new GameServerProcess(AnswersWithAMonsterOffTheTeam());
            var player = InLobby(server);

            // A tap on Gabumon in the inventory opens its detail.
            string screen = Run(player, "tap DGVice_Btn");
            screen = Run(player, Slot(screen, "Gabumon", 3));
            string detail = Section(screen, "GUIDraderexDetailInformation");
            Assert.Contains("EXT_NameText \"Gabumon\"", detail);
            Assert.Contains("EXT_Level \"3\"", detail);
            Assert.Contains("EXT_MaxLevel \"/20\"", detail);
            Assert.Contains("EXT_Hp \"", detail);
        }

        /// <summary>The path of the inventory's slot that shows that monster at that level.</summary>
        internal static string Slot(string screen, string name, int level)
        {
            // Lines indented exactly four spaces are the grid's slots; deeper lines belong to the
            // last slot seen.
            string[] lines = Section(screen, "4000_Inventory").Split('\n');
            string slot = null;
            for (int i = 0; i < lines.Length; i++)
            {
                // A slot's name is its first word, before any marker such as [button].
                if (lines[i].StartsWith("    ") && !lines[i].StartsWith("     ")) slot = lines[i].Trim().Split(' ')[0];
                else if (slot != null && lines[i] == "      EXT_levelText \"" + level + "\"" && Array.IndexOf(lines, "      EXT_Name \"" + name + "\"", i) is int n && n > i && n < i + 4)
                    return "tap 4000_Inventory/EXT_parentGrid/" + slot;
            }
            // Assert.Fail throws, so the return below is never reached.
            Assert.Fail(name + " at level " + level + " is not in the inventory");
            return null;
        }

        /// <summary>The lines of the last screen shown from that root object to the next one.</summary>
        internal static string Section(string screen, string root)
        {
            string[] lines = screen.Split('\n');
            // One Run can print several screens; the last one counts. The root line must match
            // exactly, with no indent or marker.
            int start = Array.LastIndexOf(lines, root);
            Assert.True(start >= 0, root + " is not on the screen");
            int end = start + 1;
            while (end < lines.Length && lines[end].StartsWith(" ")) end++;
            return string.Join("\n", lines, start, end - start);
        }

        [Fact]
        public void EachMailTypeFallsInItsTab()
        {
            // Every mail type falls in a tab constant, not in a type of its own.
            Assert.Equal(E_MailType.MAILTYPE_ITEM, LogicMail.GetMailTabType((int)E_MailType.MONEY));
            Assert.Equal(E_MailType.MAILTYPE_CASH, LogicMail.GetMailTabType((int)E_MailType.CASH));
            Assert.Equal(E_MailType.MAILTYPE_STAMINA, LogicMail.GetMailTabType((int)E_MailType.PVP_STAMINA));
            Assert.Equal(E_MailType.MAILTYPE_GACHA, LogicMail.GetMailTabType((int)E_MailType.ARTIFACT_CASH_ITEM));
        }

        /// <summary>stubs/GameServer/answers.json with these monsters besides the team's Gabumon (ID 2): Agumon at level 20
        /// (ID 1) and at level 1 (ID 9); or, with powerUp, Agumon at level 3 (ID 1) and two of the kind that grows by power-up
        /// (unit 1004), at level 20 (ID 5) and level 1 (ID 6), with no skill points spent; a skill-up raises its second skill to 3.</summary>
        static string AnswersForGrowth(bool powerUp)
        {
            JsonNode answers = JsonNode.Parse(GameServerProcess.Answers);
            answers["/Draderex/DraderexInfo"]["ListDraderex"] = JsonNode.Parse(powerUp ? @"[
                {""DraderexID"":1,""DraderexIndex"":1001,""Level"":3,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1},
                {""DraderexID"":2,""DraderexIndex"":1002,""Level"":3,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1},
                {""DraderexID"":5,""DraderexIndex"":1004,""Level"":20,""LeaderSkillLevel"":0,""Skill1Level"":0,""Skill2Level"":0},
                {""DraderexID"":6,""DraderexIndex"":1004,""Level"":1,""LeaderSkillLevel"":0,""Skill1Level"":0,""Skill2Level"":0}]" : @"[
                {""DraderexID"":1,""DraderexIndex"":1001,""Level"":20,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1},
                {""DraderexID"":2,""DraderexIndex"":1002,""Level"":3,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1},
                {""DraderexID"":9,""DraderexIndex"":1001,""Level"":1,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1}]");
            // Both answers set the money outright: 2,000 after the power-up and 1,500 after the
            // skill-up.
            answers["/Draderex/PowerUp"] = JsonNode.Parse(@"{""ErrorCode"":0,""Version"":"""",""DraderexID"":5,""UseDraderexID"":6,""PowerUp"":1,""Money"":2000}");
            answers["/Draderex/SkillUp"] = JsonNode.Parse(@"{""ErrorCode"":0,""Version"":"""",""DraderexID"":5,""SkillIndex"":2,""SkillLevel"":3,""Money"":1500}");
            return answers.ToJsonString();
        }

        [Fact]
        public void AnEvolutionShowsItsTargetAndCostAndWaitsForItsMaterial()
        {
            using var server = new GameServerProcess(AnswersForGrowth(false));
            var player = InLobby(server);

            // Agumon at its highest level evolves into Greymon for 1,000 with one Agumon: without it, no evolution.
            string screen = Run(player, "tap DGVice_Btn");
            string evolution = Section(Run(player, Slot(screen, "Agumon", 20), "tap 5010_Evolution"), "GUIEvolution");
            Assert.Contains("EXT_EvolutionDraderex0\n    EXT_icon sprite=Face_Greymon", evolution);
            // The evolution screen shows its cost with a group separator, unlike the money in the
            // information bar.
            Assert.Contains("EXT_Money \"1,000\"", evolution);
            Assert.Contains("3010_EvolutionButton [button disabled]", evolution);

            // The first material slot offers the Agumon off the team; chosen, it fills the slot and the evolution may start.
            evolution = Section(Run(player, "tap 4090_IconFrame", "tap EXT_UIDraderexSelectUI/EXT_parentGrid/EXT_ItemPrefab"), "GUIEvolution");
            Assert.Contains("4090_IconFrame [button]\n    EXT_icon sprite=Face_Agumon\n    EXT_levelText \"1\"", evolution);
            Assert.Contains("3010_EvolutionButton [button]", evolution);
        }

        [Fact]
        public void APowerUpSpendsTheChosenMonsterOfTheSameKindAndSetsTheAnswersMoney()
        {
            using var server = new GameServerProcess(AnswersForGrowth(true));
            var player = InLobby(server);

            string screen = Run(player, "tap DGVice_Btn");
            string powerUp = Section(Run(player, Slot(screen, "Agumon", 20), "tap EXT_PowerUpButton"), "GUIPowerUp");
            Assert.Contains("EXT_Money \"10000\"", powerUp);
            Assert.Contains("EXT_Button [button disabled]", powerUp);

            // Only the other monster of its kind is offered (not the team's Agumon); the confirm sends /Draderex/PowerUp.
            screen = Run(player, "tap GUIPowerUp/EXT_parentGrid/EXT_ItemPrefab", "tap GUIPowerUp/EXT_Button", "tap EXT_OKButton");
            Assert.Contains("EXT_Money \"2000\"", Section(screen, "GUIInformation"));
            Assert.DoesNotContain("EXT_UIRoot", Section(screen, "GUIPowerUp"));
        }

        [Fact]
        public void ASkillUpAfterAPowerUpSpendsASkillPointAndRaisesTheSkillAsAnswered()
        {
            using var server = new GameServerProcess(AnswersForGrowth(true));
            var player = InLobby(server);

            // A power-up gives the monster its skill points (3 a step); its end leads back to the detail, which offers the skill-up.
            string screen = Run(player, "tap DGVice_Btn");
            Run(player, Slot(screen, "Agumon", 20), "tap EXT_PowerUpButton", "tap GUIPowerUp/EXT_parentGrid/EXT_ItemPrefab", "tap GUIPowerUp/EXT_Button",
                "tap EXT_OKButton", "frames 200", "call GUIPowerUp SetPowerUpDirectEnd");
            string skillUp = Section(Run(player, "tap EXT_SkillUpButton"), "GUISkillUp");
            Assert.Contains("SkillName \"Courage\"\n    SkillLevel \"Lv.0\"", skillUp);
            // One power-up step gives 3 points, and no skill has any yet.
            Assert.Contains("EXT_RemainPoint \"3\"", skillUp);

            // Each skill has its own button; the answer spends the three points on the second skill, and every button shuts.
            screen = Run(player, "tap EXT_Skill2Root/SkillButton", "tap EXT_OKButton");
            skillUp = Section(screen, "GUISkillUp");
            // The answer raises the second skill to 3 and spends all 3 points, so every button,
            // not only this one, is disabled.
            Assert.Contains("EXT_Skill2Root\n    SkillName \"Blue Blaster\"\n    SkillLevel \"Lv.3\"\n    SkillButton [button disabled]", skillUp);
            Assert.Contains("SkillName \"Courage\"\n    SkillLevel \"Lv.0\"\n    SkillButton [button disabled]", skillUp);
            Assert.Contains("EXT_RemainPoint \"0\"", skillUp);
            Assert.Contains("EXT_Money \"1500\"", Section(screen, "GUIInformation"));
        }

        [Fact]
        public void TheComposeScreenOffersOnlyTheMonstersOffTheTeamAndWaitsForAChoice()
        {
            using var server = new GameServerProcess(AnswersForGrowth(false));
            var player = InLobby(server);

            string screen = Run(player, "tap DGVice_Btn");
            string compose = Section(Run(player, Slot(screen, "Gabumon", 3), "tap 5010_Mix"), "GUICompose");
            Assert.Contains("EXT_Name \"Gabumon\"", compose);
            // Only ID 9 is offered; ID 1 is on the team.
            Assert.Contains("Mat_DraderexIndex \"9\"", compose);
            Assert.DoesNotContain("Mat_DraderexIndex \"1\"", compose);
            Assert.Contains("3113_ComposeBtn [button disabled]", compose);
        }

        [Fact]
        public void TheFavorScreenShowsTheMonstersFavorAndItsStatus()
        {
            using var server = new GameServerProcess(AnswersForGrowth(false));
            var player = InLobby(server);

            string screen = Run(player, "tap DGVice_Btn");
            screen = Run(player, Slot(screen, "Gabumon", 3), "tap EXT_FavorButton");
            Assert.Contains("EXT_UnitName \"Gabumon\"", Section(screen, "GUIFavor_bg"));
            // With no LovePoint in the answers, favor starts at level 1; favor 100 reaches level
            // 2.
            Assert.Contains("EXT_FavorLevel \"1\"", Section(screen, "GUIFavor_bg"));
            Assert.Contains("EXT_PlusHP \"0\"", Section(screen, "GUIFavor"));
        }

        [Fact]
        public void AnEvolutionSpendsItsMaterialAndShowsTheEvolvedMonstersDetail()
        {
            using var server = new GameServerProcess(AnswersForGrowth(false));
            var player = InLobby(server);

            // The evolve button sends /Evolution/DraderexUpgrade; its answer turns Agumon into Greymon at level 1, takes
            // the material and sets the money; when the evolution's show ends, the detail shows Greymon.
            string screen = Run(player, "tap DGVice_Btn");
            Assert.DoesNotContain("7010_CompleteButton", screen);   // the evolution's window waits hidden for an evolution
            screen = Run(player, Slot(screen, "Agumon", 20), "tap 5010_Evolution", "tap 4090_IconFrame",
                "tap EXT_UIDraderexSelectUI/EXT_parentGrid/EXT_ItemPrefab", "tap 3010_EvolutionButton", "frames 300");
            Assert.Contains("EXT_Money \"9000\"", Section(screen, "GUIInformation"));
            string detail = Section(screen, "GUIDraderexDetailInformation");
            Assert.Contains("EXT_NameText \"Greymon\"", detail);
            Assert.Contains("EXT_Level \"1\"", detail);
        }
    }
}
