// The adventure and the battle as a player sees them: the player's process runs the game
// against the GameServer process, from the main lobby to the world map, a stage, the stage starter and the battle
// scene, to the battle's result and back to the lobby; then a rule of the battle through the game's own classes.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Game;
using Game.Battle;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts its own GameServerProcess under `using`, so the server's answers and its
    /// Log belong to that test alone.
    /// </summary>
    public class AdventureTests
    {
        /// <summary>stubs/GameServer/answers.json, with the stage stamina the server reports and the team it keeps.</summary>
        static string Answers(int stamina = 25, bool weakTeam = false, bool towerTeam = false)
        {
            // Parsed afresh on every call, so the changes below never reach
            // GameServerProcess.Answers or another test's server.
            JsonNode answers = JsonNode.Parse(GameServerProcess.Answers);
            answers["/User/BattleStatus"]["StaminaCount"] = stamina;
            if (weakTeam)
            {
                // The team is one level-1 Agumon alone.
                answers["/Draderex/DraderexInfo"]["ListDraderex"][0]["Level"] = 1;
                // The slot dictionary is replaced whole, so slot 0 is the only slot left and it
                // holds ID 1.
                answers["/Draderex/DraderexInfo"]["ListTeam"][0]["DictionarySlotDraderex"] = JsonNode.Parse(@"{""0"":1}");
            }
            if (towerTeam)
            {
                // The tower's team: a mature Greymon (ID 4) at its highest level.
                answers["/Draderex/DraderexInfo"]["ListDraderex"].AsArray().Add(JsonNode.Parse(
                    @"{""DraderexID"":4,""DraderexIndex"":1003,""Level"":20,""LovePoint"":0,""LeaderSkillLevel"":1,""Skill1Level"":1,""Skill2Level"":1}"));
                // Slot 0 takes ID 4, the Greymon added just above.
                answers["/InfinityTower/Info"]["DicSlotDraderex"] = JsonNode.Parse(@"{""0"":4}");
                // 1F cleared, Greymon at half its HP; winning 2F gives 340 points and 12480 gold.
                answers["/InfinityTower/Info"]["StageIndex"] = 900001;
                answers["/InfinityTower/Info"]["InfinityTowerDraderexHpList"] = JsonNode.Parse(@"[{""DraderexID"":4,""HP"":5000}]");
                // The answer's StageIndex is 900002, the floor just won; its points and gold are
                // what the tower screen must show after the win.
                answers["/InfinityTower/End"] = JsonNode.Parse(@"{""ErrorCode"":0,""Version"":"""",""StageIndex"":900002,""InfinityPoint"":340,""Money"":12480}");
            }
            // Added only when the base answers lack it; an answer already in answers.json is kept
            // as it is.
            answers["/Push/Remove"] ??= JsonNode.Parse(@"{""ErrorCode"":0,""Version"":""""}");
            return answers.ToJsonString();
        }

        /// <summary>A new player in the main lobby, against that server.</summary>
        static PlayerProcess.Session InLobby(GameServerProcess server) { return new PlayerProcess.Session(server); }

        /// <summary>The stage zone of the first world's first section: stage 10101 cleared (two stars), 10102 new, 10103 locked.</summary>
        static string ToStageZone(PlayerProcess.Session player)
        {
            // The world map must show File Island and its first section before that section is
            // tapped, so a wrong screen fails here rather than at a later tap.
            string world = player.Run("tap AdvStart_Btn");
            Assert.Contains("EXT_ZoneTitle \"File Island\"", world);
            Assert.Contains("Label \"Beginning Zone\"", world);
            // The zone's screen is returned; callers that only need to be in the zone drop it.
            return player.Run("tap EXT_ButtonPanel/EXT_SectionButtonPrefab");
        }

        [Fact]
        public void TheWorldMapShowsTheStagesWithStarsAndLocksAndRefusesALockedStage()
        {
            using var server = new GameServerProcess(Answers());
            var player = InLobby(server);
            string zone = ToStageZone(player);
            // Only the text from the zone's name on is searched, so stars and locks elsewhere on
            // the screen can't match. Substring throws if the name is missing, which fails the
            // test here.
            string stages = zone.Substring(zone.IndexOf("EXT_StageZoneName \"Native Forest\""));
            // Carriage returns are removed so the "\n"-joined lines match whatever line endings
            // the player's output uses.
            Assert.Contains("EXT_Clear\n    EXT_Stars0\n    EXT_Stars1\n", stages.Replace("\r", ""));
            Assert.Contains("EXT_New", stages);
            Assert.Contains("EXT_Lock", stages);

            // The prefabs count from #0, stage 10101, so #2 is the locked 10103.
            string screen = player.Run("tap GUIStageZone/EXT_StagePrefab#2");
            Assert.Contains("EXT_Text \"Clear the previous stage first.\"", screen);
            Assert.DoesNotContain("GUIStarterStage", screen);
        }

        [Fact]
        public void TheStageStarterShowsTheTeamAndStartsTheBattleScene()
        {
            using var server = new GameServerProcess(Answers());
            var player = InLobby(server);
            ToStageZone(player);
            string starter = player.Run("tap GUIStageZone/EXT_StagePrefab#1");
            Assert.Contains("EXT_Icon sprite=Face_Agumon", starter);
            Assert.Contains("EXT_Icon sprite=Face_Gabumon", starter);
            Assert.Contains("EXT_DungeonStaminaText \"5\"", starter);

            string battle = player.Run("tap StartBtn");
            // Newlines on both sides match the Puzzle node's own line, not a name that only
            // contains the word.
            Assert.Contains("\nPuzzle\n", battle.Replace("\r", ""));
            // Unit names end in the DraderexIndex: 1001 is the team's Agumon, 1002 stage 10102's
            // Gabumon.
            Assert.Contains("FRIENDLY_0_1001", battle);
            Assert.Contains("ENEMY_0_1002", battle);
        }

        [Fact]
        public void WithoutEnoughStaminaTheStarterSaysSoAndDoesNotStart()
        {
            // 2 is below the 5 the starter shows for stage 10102.
            using var server = new GameServerProcess(Answers(stamina: 2));
            var player = InLobby(server);
            ToStageZone(player);
            string screen = player.Run("tap GUIStageZone/EXT_StagePrefab#1", "tap StartBtn");
            Assert.Contains("Not enough stamina.\\nRefill 54 stamina", screen);   // rank 3's maximum (User_Growth)
            Assert.DoesNotContain("\nPuzzle\n", screen.Replace("\r", ""));
        }

        [Fact]
        public void ABattleIsWonWithTheAutoButtonAndGoesBackToTheLobby()
        {
            // /User/BattleStatus answers the login as before, then the ask after the stage's end with 10102 cleared.
            JsonNode answers = JsonNode.Parse(Answers()), status = answers["/User/BattleStatus"], cleared = status.DeepClone();
            cleared["ListStage"].AsArray().Add(JsonNode.Parse(@"{""StageIndex"":10102,""isClearCondition1"":true,""isClearCondition2"":true}"));
            answers["/User/BattleStatus"] = new JsonArray(status.DeepClone(), cleared);
            using var server = new GameServerProcess(answers.ToJsonString());
            // The output is split on the GameManager line, one piece per screen, and the pieces
            // are read from the end: the result, the lobby after Confirm, then stage 10103's
            // starter.
            string[] screens = InLobby(server).Run("tap AdvStart_Btn", "tap EXT_ButtonPanel/EXT_SectionButtonPrefab", "tap GUIStageZone/EXT_StagePrefab#1", "tap StartBtn",
                "tap AutoButton", "frames 8000", "show", "tap EXT_ConfirmButton", "show", "tap GUIStageZone/EXT_StagePrefab#2").Replace("\r", "").Split("GameManager\n");
            string result = LobbyTests.Section(screens[^3], "9900_GameRewardResult");
            // won: the next stage is open; a stage's buttons, not the tower's
            Assert.Contains("EXT_NextButtonObject\n      EXT_RetryButton [button]\n      EXT_NextButton [button]\n      D_LobbyButton [button]\n      EXT_ConfirmButton [button]\n", result);
            Assert.DoesNotContain("EXT_InfinityMenuButtonObject", result);
            // The stages cleared are asked for again once the server has taken the end.
            Assert.Matches("/Stage/End [^\n]*\n/User/BattleStatus ", server.Log);

            // Confirm goes back to the lobby and the zone's map, made again: a new copy of its prefab, with its own pool.
            Assert.DoesNotContain("\nPuzzle\n", screens[^2]);
            string zone = LobbyTests.Section(screens[^2], "GUIStageZone");
            // Splitting gives one more piece than there are matches, hence the minus one. Exactly
            // 3 direct children are required, so a leftover template or a second set from the
            // first visit fails it.
            Assert.Equal(3, zone.Split("\n  EXT_StagePrefab [button]").Length - 1);   // its three stages, no template
            // An empty name label would mean a copy that was never filled in.
            Assert.DoesNotContain("EXT_NameLabel \"\"", zone);
            Assert.DoesNotContain("EXT_NextRoad", zone);
            Assert.DoesNotContain("EXT_SectionPrefab", LobbyTests.Section(screens[^2], "GUICyberworld"));
            // 10102 is cleared now and 10103 open, as the second answer says: its own starter opens.
            Assert.Contains("EXT_Clear\n    EXT_Stars0\n    EXT_Stars1\n    EXT_Stars2\n", zone);
            Assert.DoesNotContain("EXT_Lock", zone);
            string starter = LobbyTests.Section(screens[^1], "GUIStarterStage");
            // Stage 10103 has two monsters, so the third slot's sprite is empty.
            Assert.Contains("EXT_MonsterList0 sprite=Face_Agumon\n  EXT_MonsterList1 sprite=Face_Gabumon\n  EXT_MonsterList2 sprite=\n", starter);   // stage 10103's own
            Assert.DoesNotContain("EXT_PvPBuffPrefabItem", starter);
        }

        [Fact]
        public void ALostBattleShowsTheDefeatAndGoesBackToTheLobby()
        {
            using var server = new GameServerProcess(Answers(weakTeam: true));
            var player = InLobby(server);
            ToStageZone(player);
            // Stage 10101's first wave is two level-1 monsters (the lone Agumon beats stage 10102's Gabumon by type).
            string result = player.Run("tap GUIStageZone/EXT_StagePrefab#0", "tap StartBtn", "frames 1500", "tap GUISceneDialogue/Touch", "frames 6000");
            Assert.Contains("EXT_NextButton [button disabled]", result);   // lost: no next stage
            Assert.Contains("D_LobbyButton [button]", result);

            Assert.Contains("GUIMainLobby", player.Run("tap D_LobbyButton"));
        }

        [Fact]
        public void TheTowerRefusesATeamThatIsNotMatureAndAtItsHighestLevel()
        {
            using var server = new GameServerProcess(Answers());   // the tower's team: Gabumon at level 3 of 20
            var player = InLobby(server);
            string screen = player.Run("tap BattleStartBtn", "tap InfinityBtn", "tap EXT_CenterBox", "tap StartBtn");
            Assert.Contains("Only mature Draderex at their highest level can climb the tower.", screen);
            Assert.DoesNotContain("\nPuzzle\n", screen.Replace("\r", ""));
        }

        [Fact]
        public void TheInfinityTowerShowsItsFloorsAndStartsAFloorsBattle()
        {
            using var server = new GameServerProcess(Answers(towerTeam: true));
            var player = InLobby(server);
            string tower = player.Run("tap BattleStartBtn", "tap InfinityBtn");
            Assert.Contains("EXT_TitleLabel \"1F\"", tower);
            // 2F is in the centre box because /InfinityTower/Info's StageIndex 900001 marks 1F as
            // cleared.
            Assert.Contains("EXT_CenterBox [button]\n    EXT_CloseSprite\n    EXT_TitleLabel \"2F\"", tower.Replace("\r", ""));
            Assert.Contains("EXT_TitleLabel \"3F\"", tower);
            // The team and reset checks use new players against the same server, so player stays
            // on the tower screen for the battle below.
            string team = LobbyTests.Section(new PlayerProcess.Session(server).Run("tap BattleStartBtn", "tap InfinityBtn", "tap TeamSettingBtn"), "1100_TeamSetting");
            Assert.Contains("EXT_TeamSlot0\n    EXT_LeaderBackground\n    EXT_Icon sprite=Face_Greymon", team);   // its team button opens the tower's team
            string reset = new PlayerProcess.Session(server).Run("tap BattleStartBtn", "tap InfinityBtn", "tap ResetBtn", "tap EXT_OKButton");
            Assert.Contains("EXT_Cash \"40\"", reset);   // its reset button asks, sends /InfinityTower/Reset and takes the answer's carats

            // The tower's team is the mature Draderex at its highest level that /InfinityTower/Info names.
            string battle = player.Run("tap EXT_CenterBox", "tap StartBtn");
            Assert.Contains("\nPuzzle\n", battle.Replace("\r", ""));
            // 1003 is the DraderexIndex of the Greymon added in Answers.
            Assert.Contains("FRIENDLY_0_1003", battle);
            Assert.Contains("ENEMY_0_1002", battle);   // 2F's

            // Won, the floor's end goes to the server once, with Greymon's HP left (half, as it began: unhurt).
            string[] screens = player.Run("tap AutoButton", "frames 8000", "show", "tap EXT_InfinityTowerButton").Replace("\r", "").Split("GameManager\n");
            // Skip(1) drops the text before the first match, leaving one piece for each
            // /InfinityTower/End sent; Single requires exactly one.
            Assert.Single(server.Log.Split("/InfinityTower/End ").Skip(1));
            Assert.Contains("/InfinityTower/End {\"StageIndex\":900002,\"Token\":\"tower-token-1\",\"IsClear\":true,\"InfinityTowerDraderexHpList\":[{\"DraderexID\":4,\"HP\":500", server.Log);
            string result = LobbyTests.Section(screens[^2], "9900_GameRewardResult");
            // The tower's own buttons take the place of the stage's Next and Retry.
            Assert.Contains("EXT_InfinityMenuButtonObject\n      EXT_InfityNextButton [button]\n      EXT_InfinityTowerButton [button]\n", result);
            Assert.DoesNotContain("EXT_NextButtonObject", result);
            // The tower button opens the tower again: 2F cleared, 3F in the centre, the answer's points and gold.
            string again = screens[^1];
            // 2F has left the centre for the list, shown open.
            Assert.Contains("EXT_StageList4 [button]\n    EXT_OepnSprite\n    EXT_TitleLabel \"2F\"", again);
            Assert.Contains("EXT_CenterBox [button]\n    EXT_CloseSprite\n    EXT_TitleLabel \"3F\"", again);
            Assert.Contains("EXT_InfinityPointLabel \"X 340\"", again);
            Assert.Contains("EXT_Money \"12480\"", again);
        }

        [Fact]
        public void TheSpecialDungeonScreenListsTheOpenTrialDungeon()
        {
            using var server = new GameServerProcess(Answers());
            var player = InLobby(server);
            string screen = player.Run("tap BattleStartBtn", "tap SpDungeonBtn");
            Assert.Contains("GUITrial", screen);
            Assert.Contains("EXT_TrialDungeon [button]", screen);   // sp_stage 11: open until 2099, its stage's previous stage cleared
        }

        [Fact]
        public void TheTrialListsItsDungeonsStagesAndStartsAStagesBattle()
        {
            using var server = new GameServerProcess(Answers());
            var player = InLobby(server);
            string stages = player.Run("tap BattleStartBtn", "tap SpDungeonBtn", "tap EXT_TrialDungeon");
            Assert.Contains("EXT_Description2 \"Trial Dungeon\"", stages);
            Assert.Contains("EXT_TitleName \"Native Forest\"", stages);   // sp_stage 11's stage 800001

            string battle = player.Run("tap GUITrial/EXT_HideObject/m_ScrollViewObject/m_Grid/0000", "tap StartBtn");
            Assert.Contains("\nPuzzle\n", battle.Replace("\r", ""));

            // Won, its end goes to the server as a stage's; the result's Confirm goes back to the trial.
            string[] screens = player.Run("tap AutoButton", "frames 14000", "show", "tap EXT_ConfirmButton").Replace("\r", "").Split("GameManager\n");
            Assert.Contains("/Stage/End {\"StageIndex\":800001,\"Token\":\"stage-token-1\",\"IsClear\":true", server.Log);
            Assert.Contains("EXT_GetMoney \"150\"", screens[^2]);
            Assert.Contains("\nGUITrial\n", screens[^1]);
        }

        [Fact]
        public void PvPShowsTheRankingsAnotherPlayersTeamAndStartsAMatch()
        {
            using var server = new GameServerProcess(Answers());
            var player = InLobby(server);
            string ranks = player.Run("tap BattleStartBtn", "tap PvPBtn").Replace("\r", "");
            // Lines are joined so the nick, the points and the rank are checked as one row; row
            // 0000 is rank 1.
            Assert.Contains("0000\n        EXT_NickLabel \"Sora\"\n        EXT_PointLabel \"2400\"\n        EXT_RankLabel \"1\"", ranks);
            Assert.Contains("EXT_NickLabel \"Mimi\"", ranks);
            Assert.Contains("EXT_PvPJoinEnableCount \"5 / 5\"", ranks);   // the PvP stamina's maximum (integer_value 2)

            string other = player.Run("tap GUIPvPMain/m_ScrollViewObject/m_Grid/0001");   // /PvP/BatchInfo: Mimi's team
            Assert.Contains("GUIPvPOtherUserInfo", other);
            Assert.Contains("EXT_Name \"Gabumon\"", other);

            // A new player from the lobby, since player is left on Mimi's screen.
            string battle = InLobby(server).Run("tap BattleStartBtn", "tap PvPBtn", "tap PvPReadyBtn", "tap PvPStartBtn");   // /PvP/Start
            Assert.Contains("\nPuzzle\n", battle.Replace("\r", ""));
        }

        [Fact]
        public void ASkillTappedInAStageBattleIsReservedThenUsedAndCoolsDown()
        {
            using var server = new GameServerProcess(Answers());
            var player = InLobby(server);
            ToStageZone(player);
            // Agumon's skill is ready and waits, unused, until it is tapped (auto is off).
            string ready = player.Run("tap GUIStageZone/EXT_StagePrefab#1", "tap StartBtn", "frames 400").Replace("\r", "");
            // Empty turn and reserve texts mean no cooldown is running and nothing is reserved.
            Assert.Contains("m_unitSkills0\n    EXT_Slots0\n      EXT_Button [button]\n      EXT_Icon sprite=Skill_101\n      EXT_TurnText \"\"\n      EXT_ReserveText \"\"", ready);

            // Tapped, it is reserved and Agumon's turn uses it: the slot waits out the skill's turns (UnitSkill 101: 3).
            string used = player.Run("tap m_unitSkills0/EXT_Slots0/EXT_Button", "frames 150").Replace("\r", "");
            // The brackets of "[button disabled]" are escaped so the regex reads them literally.
            // Any count from 1 to 3 of the skill's 3 turns is accepted.
            Assert.Matches("m_unitSkills0\n    EXT_Slots0\n      EXT_Button \\[button disabled\\]\n      EXT_Icon sprite=Skill_101\n      EXT_TurnText \"[1-3]\"\n      EXT_ReserveText \"\"", used);
        }

        [Fact]
        public void APvPMatchRunsToItsResultAgainstTheOtherPlayersFormation()
        {
            // The match user's FormationType 1 is TeamBatch 5, the enemy side's layout (GameState_Loading adds 4).
            using var server = new GameServerProcess(Answers());
            string result = InLobby(server).Run("tap BattleStartBtn", "tap PvPBtn", "tap PvPReadyBtn", "tap PvPStartBtn", "frames 14000");
            Assert.Contains("9900_GamePVPRewardResult\n  EXT_TotalPvPPoint \"1225\"", result.Replace("\r", ""));   // after /PvP/End
        }
    

        [Fact]
        public void TheStageStarterListsTheFriendsAsHelpersAndStartsWithTheChosenOne()
        {
            using var server = new GameServerProcess(Answers());
            var player = InLobby(server);
            ToStageZone(player);
            string starter = player.Run("tap GUIStageZone/EXT_StagePrefab#1").Replace("\r", "");   // /Friend/GetList: Sora and Izzy
            Assert.Contains("EXT_Unit_Level \"Lv.12\"\n      EXT_Unit_Name \"Sora\"", starter);
            Assert.Contains("EXT_Unit_Name \"Izzy\"", starter);
            // No friend is selected until one is tapped.
            Assert.DoesNotContain("EXT_SelectBackGround", starter);

            // #1 is the second friend in the list, Izzy.
            string chosen = player.Run("tap EXT_FriendPrefabItem#1").Replace("\r", "");
            Assert.Contains("EXT_Unit_Name \"Izzy\"\n      EXT_SelectBackGround", chosen);
            Assert.Contains("\nPuzzle\n", player.Run("tap StartBtn").Replace("\r", ""));
        }

        [Fact]
        public void PvPRewardsWindowListsTheSeasonRewardsAndTheRewardIsTakenOnce()
        {
            using var server = new GameServerProcess(Answers());
            var player = InLobby(server);
            string window = player.Run("tap BattleStartBtn", "tap PvPBtn", "tap PvPRewardBtn").Replace("\r", "");
            Assert.Contains("GUIPvPRewardWindow", window);
            Assert.Contains("EXT_RewardDescLabel \"500 Carat\"\n      EXT_PvPRankLabel \"Rank 1\"\n      EXT_PvPRewardTop", window);
            Assert.Contains("EXT_PvPRankLabel \"Rank 11 - 100\"", window);

            string taken = player.Run("tap PvPRewardRecvBtn", "tap PvPRewardRecvBtn");   // /PvP/Reward, then refused
            Assert.Contains("The season reward has already been taken.", taken);
        }

        [Fact]
        public void ARefreshedRankingReplacesThePlayerAtThatRank()
        {
            // mRankingList is static and outlives each test, so it is emptied first.
            Game.Lobby.PvPInformation.mRankingList.Clear();
            Game.Lobby.PvPInformation.AddRankInfo(new Share.Packet.RankingInfo { NickName = "Sora", PvpRank = 1, PvpPoint = 2400 });
            Game.Lobby.PvPInformation.AddRankInfo(new Share.Packet.RankingInfo { NickName = "Mimi", PvpRank = 2, PvpPoint = 2100 });
            // The rank is the key, not the name: Mimi at rank 1 takes Sora's place, and her rank-2
            // entry stays.
            Game.Lobby.PvPInformation.AddRankInfo(new Share.Packet.RankingInfo { NickName = "Mimi", PvpRank = 1, PvpPoint = 2500 });
            Assert.Equal(new[] { "Mimi", "Mimi" }, Game.Lobby.PvPInformation.mRankingList.Select(r => r.NickName));
            // Exactly one rank-1 entry is left, holding the newer 2500 points.
            Assert.Equal(2500, Game.Lobby.PvPInformation.mRankingList.Single(r => r.PvpRank == 1).PvpPoint);
        }

        [Fact]
        public void APvPMatchsResultSendsPvPEndAndShowsThePointsGained()
        {
            // GameState_Result sends /PvP/End with the match token; its answer gives the points gained and the new total.
            using var server = new GameServerProcess(Answers());
            string result = InLobby(server).Run("tap BattleStartBtn", "tap PvPBtn", "tap PvPReadyBtn", "tap PvPStartBtn", "frames 14000").Replace("\r", "");
            // The points before plus those gained: 1200 + 25 = 1225.
            Assert.Contains("EXT_TotalPvPPoint \"1225\"", result);
            Assert.Contains("EXT_PrevPvPPoint \"1200\"", result);
            Assert.Contains("EXT_RewardPvpPoint \"25\"", result);
        }

        [Fact]
        public void TheSpellsThePlayerLearnedByRankGiveTheirCostAndCooldownTheOthersStayLocked()
        {
            FrameworkTests.StartedGame();
            var tree = IManager<UserManager>.Instance.Get<Game.User.SpellTree>();
            tree.UpdateSpellTree(2);   // rank 2: Spell rows 1 and 2 (attack, defense)
            Assert.Equal((100, 3), (tree.GetSpell(E_SpellType.ATTACK).SpellCost, tree.GetSpell(E_SpellType.ATTACK).TurnCount));
            Assert.Equal(120, tree.GetSpell(E_SpellType.DEFENSE).SpellCost);
            // A spell above the rank is not learned, so GetSpell gives null.
            Assert.Null(tree.GetSpell(E_SpellType.CRITICAL));
            // GetFirstSpell still finds the locked spell's first row, the one at rank 3.
            Assert.Equal(3, tree.GetFirstSpell(E_SpellType.CRITICAL).Rank);   // the window's "LV. 3" on the locked button
        }
    }
}
