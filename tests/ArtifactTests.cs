// The inventory's sorting, emblems and artifacts as a player sees them: the player's process against the
// GameServer process, from the title to the DigiVice screen (4000_Inventory, 1100_TeamSetting).
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts its own GameServerProcess from an edited copy of the stub answers and
    /// drives a PlayerProcess.Session through tap commands, then checks the screen text that Run
    /// returns, usually cut down to one named part with LobbyTests.Section.
    /// </summary>
    public class ArtifactTests
    {
        /// <summary>stubs/GameServer/answers.json with each change: "/URL" = that answer, or "/URL.Field" = that field of its answer.</summary>
        static string Answers(params (string key, string json)[] changes)
        {
            // A new tree is parsed from the shared answers string on every call, so one test's
            // changes never reach another test's server.
            JsonNode answers = JsonNode.Parse(GameServerProcess.Answers);
            foreach (var (key, json) in changes)
            {
                // Only the first dot splits the key, so the URL part must hold no dot. For
                // example, "/Draderex/DraderexInfo.ListDraderex" sets the field ListDraderex of
                // the answer for "/Draderex/DraderexInfo".
                int dot = key.IndexOf('.');
                // A key without a dot replaces or adds the whole answer. A key with a dot needs an
                // existing answer for that URL: indexing a missing key gives null, and the second
                // index would then throw. Changes are applied in order, so a later change to the
                // same key wins.
                if (dot < 0) answers[key] = JsonNode.Parse(json);
                else answers[key.Substring(0, dot)][key.Substring(dot + 1)] = JsonNode.Parse(json);
            }
            // The edited tree is serialized back to a string, which is the form GameServerProcess
            // takes.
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
            // The four-monster list puts levels 1 and 7 beside the team's two level-3 monsters, so
            // an order by level is visible in the grid.
            using var server = new GameServerProcess(Answers(("/Draderex/DraderexInfo.ListDraderex", FourMonsters)));
            var player = new PlayerProcess.Session(server);

            // The popup shows the saved order focused (by time, high first: the first button).
            string screen = player.Run("tap DGVice_Btn", "tap SortButton");
            // The expected text includes the newline and indent, so it matches only when
            // 1000_Enable_1 sits directly under button 0.
            Assert.Contains("EXT_FocusSortBtns0 [button]\n    1000_Enable_1", LobbyTests.Section(screen, "GUISortPopUp"));

            // Level, high first (button 10): the team's monsters lead, then the others by level.
            string grid = LobbyTests.Section(player.Run("tap GUISortPopUp/EXT_FocusSortBtns10", "tap GUISortPopUp/OKButton"), "4000_Inventory");
            // The popup's heading no longer appears inside the inventory part, which shows that OK
            // closed it.
            Assert.DoesNotContain("GUISortPopUp\n", grid);
            // IndexOf compares first occurrences: the level-7 Gabumon's text must come before the
            // level-1 Agumon's.
            Assert.True(grid.IndexOf("EXT_levelText \"7\"") < grid.IndexOf("EXT_levelText \"1\""));

            // Level, low first (button 11).
            grid = LobbyTests.Section(player.Run("tap SortButton", "tap GUISortPopUp/EXT_FocusSortBtns11", "tap GUISortPopUp/OKButton"), "4000_Inventory");
            // The same session reopens the popup, and the same first-occurrence comparison is
            // reversed for the low-first order.
            Assert.True(grid.IndexOf("EXT_levelText \"1\"") < grid.IndexOf("EXT_levelText \"7\""));
        }

        /// <summary>
        /// Emblem 1 has 25 and emblem 2 has 3. The names shown for them are Crest of Courage and
        /// Crest of Friendship.
        /// </summary>
        const string Emblems = "[{\"Index\":1,\"Count\":25},{\"Index\":2,\"Count\":3}]";

        [Fact]
        public void TheEmblemListShowsTheUsersEmblemsAndAnExchangeAsksThenSendsIt()
        {
            // An answer with an error shows that the exchange was sent and its answer read.
            using var server = new GameServerProcess(Answers(("/User/Info.EmblemList", Emblems),
                ("/Emblem/Exchange", "{\"ErrorCode\":1,\"Version\":\"\"}")));
            // ErrorCode 1 in the exchange answer gives a visible error text that the last
            // assertion reads.
            var player = new PlayerProcess.Session(server);

            // EmblemButton switches the inventory to the emblem list, where each row's count is
            // shown as "X" followed by the number, as in "X25" for 25.
            string inventory = LobbyTests.Section(player.Run("tap DGVice_Btn", "tap EmblemButton"), "4000_Inventory");
            Assert.Contains("EXT_NameText \"Crest of Courage\"\n        EXT_ValeText \"X25\"", inventory);
            Assert.Contains("EXT_NameText \"Crest of Friendship\"\n        EXT_ValeText \"X3\"", inventory);

            // 20 Courage (two steps of integer_value 53, 10 each) for 2 Friendship.
            inventory = LobbyTests.Section(player.Run("tap ExchangeViewButton", "tap EXT_EmblemMaterialItemPrefab#0", "tap EXT_EmblemTargetItemPrefab#1",
                "tap PlusButton", "tap PlusButton"), "4000_Inventory");
            // Prefab indexes follow list order from 0: material #0 is Courage (25 owned) and
            // target #1 is Friendship.
            Assert.Contains("EXT_HUD_EmblemTargetItemValue \"2\"\n  EXT_HUD_EmblemMaterialItemValue \"20\"", inventory);

            // The exchange first asks for confirmation with both counts and names filled in.
            string screen = player.Run("tap ExchangeButton");
            Assert.Contains("EXT_Text \"Exchange 20 Crest of Courage for 2 Crest of Friendship?\"", screen);
            // Only the OK tap sends /Emblem/Exchange, and its ErrorCode 1 turns into the error
            // text.
            Assert.Contains("EXT_Text \"An error occurred.\"", player.Run("tap EXT_OKButton"));
        }

        [Fact]
        public void AnExchangeWithNothingChosenOrMoreThanOwnedIsRefused()
        {
            using var server = new GameServerProcess(Answers(("/User/Info.EmblemList", Emblems)));
            var player = new PlayerProcess.Session(server);

            // Exchange is tapped before any material is chosen, so the refusal comes before any
            // count check.
            string screen = player.Run("tap DGVice_Btn", "tap EmblemButton", "tap ExchangeViewButton", "tap ExchangeButton");
            Assert.Contains("EXT_Text \"Choose the emblem to give.\"", screen);

            // Three Friendship emblems make less than one step of ten: the count stays at none, and nothing is sent.
            screen = player.Run("tap EXT_ConfirmButton", "tap EXT_EmblemMaterialItemPrefab#1", "tap EXT_EmblemTargetItemPrefab#0", "tap PlusButton", "tap ExchangeButton");
            // Friendship is material here: 3 owned is below one step of 10, so the plus tap leaves
            // the material count at 0.
            Assert.Contains("EXT_HUD_EmblemMaterialItemValue \"0\"", screen);
            // The first refusal was dismissed with EXT_ConfirmButton, and a zero count brings a
            // second, different refusal.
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

            // Opening the DigiVice alone is enough to draw 1100_TeamSetting with the team's slots.
            string team = LobbyTests.Section(player.Run("tap DGVice_Btn"), "1100_TeamSetting");
            // Slot 0 holds the leader Agumon, with the sprite of the artifact equipped on batch 1.
            Assert.Contains("EXT_TeamSlot0\n    EXT_LeaderBackground\n    EXT_Icon sprite=Face_Agumon\n    EXT_ArtifactIcon sprite=Icon_Artifact01", team);
            // The trailing newline makes the match require an empty sprite for Gabumon, since 502
            // is on batch 0.
            Assert.Contains("EXT_Icon sprite=Face_Gabumon\n    EXT_ArtifactIcon sprite=\n", team);
        }

        // Artifact 501 on the team's formation (batch 1), slot 0; 502 (Digivice, rank 1) and 504 (Tag, for another formation) in the bag.
        const string ThreeArtifacts = @"[
            {""ArtifactIdx"":501,""ArtifactID"":1,""ArtifactValue"":5,""BatchIndex"":1,""ArtifactSlot"":0},
            {""ArtifactIdx"":502,""ArtifactID"":1,""ArtifactValue"":3,""BatchIndex"":0,""ArtifactSlot"":0},
            {""ArtifactIdx"":504,""ArtifactID"":2,""ArtifactValue"":2,""BatchIndex"":0,""ArtifactSlot"":0}]";

        /// <summary>
        /// The path is kept as an array so tests can Concat or Append more taps and pass the result
        /// to Run.
        /// </summary>
        static readonly string[] OpenArtifacts = { "tap DGVice_Btn", "tap FormationButton", "tap ArtifactButton" };

        [Fact]
        public void TheFormationListOpensTheArtifactScreenWhereASlotIsEquippedAndUnequipped()
        {
            using var server = new GameServerProcess(Answers(("/User/ArtifactInfo.ArtifactList", ThreeArtifacts)));
            var player = new PlayerProcess.Session(server);

            string screen = player.Run(OpenArtifacts);
            // The bag lists 502, an ArtifactID 1 with value 3, as "Digivice of Courage" with
            // "Attack +3%".
            Assert.Contains("EXT_Name \"Digivice of Courage\"\n      EXT_Text \"Attack +3%\"", LobbyTests.Section(screen, "GUIArtifact"));
            // 501, equipped on slot 0, shows its value 5 as "Attack +5%" next to an unequip
            // button.
            Assert.Contains("EXT_Artifact0 [button]\n    EXT_UnequipButton [button]\n    EXT_Text \"Attack +5%\"", LobbyTests.Section(screen, "GUIFormation"));

            // Slot 1 chosen, 502 equipped there (the answer: batch 1, slot 1, 502): it leaves the bag for the slot.
            screen = player.Run("tap EXT_Artifact1", "tap 008/EXT_EquipButton#0");
            // The equip answer places 502 on slot 1, which now shows +3% and an unequip button.
            Assert.Contains("EXT_Artifact1 [button]\n    EXT_UnequipButton [button]\n    EXT_Text \"Attack +3%\"", LobbyTests.Section(screen, "GUIFormation"));
            // With 501 and 502 both equipped, only 504 (ArtifactID 2) is left in the bag, so no
            // Digivice of Courage appears there.
            Assert.DoesNotContain("Digivice of Courage", LobbyTests.Section(screen, "GUIArtifact"));

            // 501 unequipped from slot 0: back in the bag.
            screen = player.Run("tap EXT_Artifact0/EXT_UnequipButton");
            // An unequipped slot keeps its button but shows empty text.
            Assert.Contains("EXT_Artifact0 [button]\n    EXT_Text \"\"", LobbyTests.Section(screen, "GUIFormation"));
            // 501's +5% is back in the bag list.
            Assert.Contains("EXT_Text \"Attack +5%\"", LobbyTests.Section(screen, "GUIArtifact"));
        }

        [Fact]
        public void AnArtifactEquippedOnAnOccupiedSlotSendsTheSlotsArtifactBackToTheBag()
        {
            // Setting ArtifactSlot to 0 in the equip answer makes the server report slot 0, which
            // 501 already occupies.
            using var server = new GameServerProcess(Answers(("/User/ArtifactInfo.ArtifactList", ThreeArtifacts), ("/Artifact/ArtifactEquip.ArtifactSlot", "0")));
            string screen = new PlayerProcess.Session(server).Run(OpenArtifacts.Concat(new[] { "tap EXT_Artifact0", "tap 008/EXT_EquipButton#0" }).ToArray());
            Assert.Contains("EXT_Artifact0 [button]\n    EXT_UnequipButton [button]\n    EXT_Text \"Attack +3%\"", LobbyTests.Section(screen, "GUIFormation"));
            Assert.Contains("EXT_Text \"Attack +5%\"", LobbyTests.Section(screen, "GUIArtifact"));   // 501, unequipped
        }

        [Fact]
        public void AnArtifactIsSoldAndTwoAreMixedIntoTheAnswersNewOne()
        {
            // The Replace moves 501 from batch 1 to 0, so all three artifacts are in the bag and
            // 501 can be picked for mixing.
            using var server = new GameServerProcess(Answers(("/User/ArtifactInfo.ArtifactList", ThreeArtifacts.Replace(@"""BatchIndex"":1", @"""BatchIndex"":0"))));
            var player = new PlayerProcess.Session(server);

            // Selling 504 (the answer: 50 gold).
            string screen = player.Run(OpenArtifacts.Append("tap 117/EXT_SellButton").ToArray());
            Assert.DoesNotContain("Tag of Friendship", LobbyTests.Section(screen, "GUIArtifact"));
            // A sale answer of 50 gold raises the shown money from 12000 to 12050.
            Assert.Contains("EXT_Money \"12050\"", screen);

            // 501 and 502 mixed (integer_value 10: 100 gold); the answer's 503 replaces them.
            screen = player.Run("tap 008/EXT_MixButton#0", "tap 008/EXT_SelectButton#0", "tap GUIMixArtifact/EXT_MixButton");
            // The cost is asked for before anything is sent.
            Assert.Contains("EXT_Text \"Mixing costs 100 gold.\"", screen);
            // OK sends the mix. The answer's new artifact 503 replaces 501 and 502 in the list.
            screen = player.Run("tap Popup/EXT_OKButton");
            string list = LobbyTests.Section(screen, "GUIArtifact");
            Assert.Contains("EXT_Text \"Defense +4%\"", list);
            Assert.DoesNotContain("Digivice of Courage", list);
            // The mix cost is taken from the post-sale money: 12050 − 100 = 11950.
            Assert.Contains("EXT_Money \"11950\"", screen);
        }

        [Fact]
        public void AMixOfOneArtifactIsRefused()
        {
            using var server = new GameServerProcess(Answers(("/User/ArtifactInfo.ArtifactList", ThreeArtifacts)));
            var player = new PlayerProcess.Session(server);

            // Only the first artifact is marked, through MixButton#0 without any SelectButton, and
            // mixing is tried at once.
            string screen = player.Run(OpenArtifacts.Concat(new[] { "tap 008/EXT_MixButton#0", "tap GUIMixArtifact/EXT_MixButton" }).ToArray());
            Assert.Contains("EXT_Text \"Choose at least two artifacts to mix.\"", screen);
        }

        [Fact]
        public void AnEmblemExchangeAppliesTheAnswersCounts()
        {
            using var server = new GameServerProcess(Answers(("/User/Info.EmblemList", Emblems)));
            var player = new PlayerProcess.Session(server);

            // These are the same taps as the first exchange test, but the exchange answer is not
            // overridden, so the exchange succeeds.
            string inventory = LobbyTests.Section(player.Run("tap DGVice_Btn", "tap EmblemButton", "tap ExchangeViewButton", "tap EXT_EmblemMaterialItemPrefab#0",
                "tap EXT_EmblemTargetItemPrefab#1", "tap PlusButton", "tap PlusButton", "tap ExchangeButton", "tap EXT_OKButton"), "4000_Inventory");
            // Rows are matched by icon sprite here, and the count shows with no "X" prefix.
            Assert.Contains("EXT_icon sprite=Icon_Emblem02\n        EXT_ValeText \"5\"", inventory);
            Assert.Contains("EXT_icon sprite=Icon_Emblem01\n        EXT_ValeText \"5\"", inventory);
        }

        [Fact]
        public void TheSpellTreeOpensFromTheLobbyWithTheSpellsOfThePlayersRank()
        {
            // No changes are made: the stub's default answers hold the player's rank.
            using var server = new GameServerProcess(Answers());
            var player = new PlayerProcess.Session(server);

            // Rank 3: the first three spells (Spell rows 1-3) are learned, heal and cleanse are not (opened after the DigiVice).
            string tree = LobbyTests.Section(player.Run("tap DGVice_Btn", "tap SpellBtn"), "GUISpellL");
            // Spell rows 1–3 show as items 0–2, each at level 1.
            Assert.Contains("EXT_SpellItems0\n    EXT_PrevLevel \"1\"", tree);
            Assert.Contains("EXT_SpellItems3\n    EXT_PrevLevel \"Not learned\"", tree);

            // Next on item 3 opens its details. It needs rank 4, one above the player's rank of 3.
            tree = LobbyTests.Section(player.Run("tap EXT_SpellItems3/EXT_NextButton"), "GUISpellL");
            Assert.Contains("EXT_EnergeName \"Heal Spell\"", tree);
            Assert.Contains("EXT_NextLevel \"Opens at rank 4\"", tree);
        }
    }
}
