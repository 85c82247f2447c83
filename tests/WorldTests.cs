// The worlds and the daily dungeon: the world map as a player sees it, against the GameServer
// process; then the daily dungeon's screen through the game's own classes, as LobbyFrame opens it after a daily battle.
using System;
using System.IO;
using Game;
using Game.Lobby;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WorldTests
    {
        [Fact]
        public void TheWorldMapOffersOnlyTheDifficultiesThatAClearedStageLeadsTo()
        {
            using var server = new GameServerProcess(GameServerProcess.Answers);
            string world = new PlayerProcess.Session(server).Run("tap AdvStart_Btn", "tap EXT_UIDIfficultLabel").Replace("\r", "");
            string map = world.Substring(world.LastIndexOf("\nGUICyberworld\n"));
            Assert.Contains("EXT_UIDIfficultButtonList0 [button]\n", map);            // stage 110100 cleared: Normal's 10101
            Assert.Contains("EXT_UIDIfficultButtonList1 [button disabled]\n", map);   // no Hard stage is open
            Assert.Contains("EXT_UIDIfficultLabel [button] \"Normal\"", map);
            Assert.Contains("GUICyberworldFront\n  EXT_MaterialButton [button]\n  EXT_Hide\n  EXT_MapName\n", map);

            // Normal's last stage cleared opens Hard; a tap on the list chooses a difficulty and closes the list.
            var answers = Newtonsoft.Json.Linq.JObject.Parse(GameServerProcess.Answers);
            ((Newtonsoft.Json.Linq.JArray)answers["/User/BattleStatus"]["ListStage"]).Add(Newtonsoft.Json.Linq.JObject.Parse("{ \"StageIndex\": 10103 }"));
            using var cleared = new GameServerProcess(answers.ToString());
            var player = new PlayerProcess.Session(cleared);
            Assert.Contains("EXT_UIDIfficultButtonList1 [button]\n", player.Run("tap AdvStart_Btn", "tap EXT_UIDIfficultLabel").Replace("\r", ""));
            Assert.Contains("EXT_UIDIfficultLabel [button] \"Normal\"", player.Run("tap EXT_UIDIfficultButtonList0"));
            map = player.Run("tap EXT_UIDIfficultLabel", "tap EXT_UIDIfficultButtonList1");
            Assert.Contains("EXT_UIDIfficultLabel [button] \"Hard\"", map);
            Assert.DoesNotContain("EXT_DifficultButtonRoot", map.Substring(map.LastIndexOf("\nGUICyberworld\n")));
        }

        [Fact]
        public void TheDailyDungeonListsTheChosenDaysDungeonsAndBlocksEveryOtherDay()
        {
            FrameworkTests.StartedGame();
            int today = (int)SynchronizationTime.GetSysDate().DayOfWeek;
            LogicDailyDungeon.PushDailyDungeon(today);   // LobbyFrame's content 7: the day of the week
            var logic = IManager<LogicManager>.Instance.Get2<LogicDailyDungeon>();
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIDailyDungeon>();
            Assert.Equal(new[] { 600000 + today }, Array.ConvertAll(logic.DungeonData, d => d.StageID));   // sp_stage's row of the day
            Assert.Equal(600000 + today, logic.SelectedStageIndex);
            Assert.True(gui.EXT_Toggle[today].value);
            Assert.False(gui.EXT_Block.activeSelf);
            Assert.True(gui.EXT_DungeonButton.isEnabled);

            // A reward row of the artifact type (4) shows that artifact's icon.
            var stage = Game.Table.Manager.Get<Game.Table.Stage>(logic.SelectedStageIndex);
            var reward = Game.Table.Manager.Get<Game.Table.StageReward>(stage.RewardIndex);
            var rates = reward.Rates;
            reward.Rates = new[] { new Game.Table.StageReward.Rate { Type = 4, Value01 = 1 } };
            gui.SetDungeonRewardInfo(stage);
            reward.Rates = rates;
            Assert.Equal("Icon_Artifact01", Assert.Single(gui.EXT_RewardGrid.GetComponentsInChildren<GUIRewardItem>()).EXT_ItemIcon.sprite2D.name);

            int other = (today + 1) % 7;
            logic.SetDailyDungeon(other);
            Assert.True(gui.EXT_Block.activeSelf);
            Assert.False(gui.EXT_DungeonButton.isEnabled);
            Assert.False(logic.IsStartDungeon(today));
            IManager<LogicManager>.Instance.PopGameLogic();
        }

        [Fact]
        public void TheMaterialButtonOpensTodaysDailyDungeonWhoseStartAsksForTheBattle()
        {
            using var server = new GameServerProcess(GameServerProcess.Answers);
            var player = new PlayerProcess.Session(server);
            string daily = player.Run("tap AdvStart_Btn", "tap EXT_MaterialButton").Replace("\r", "");
            Assert.Contains("GUIDailyDungeon\n  EXT_DungeonButton [button]\n", daily);   // today's day: open
            Assert.Contains("EXT_parentGrid\n    EXT_ItemPrefab [button]", daily);
            // Another day's toggle shows that day blocked, its start disabled; today's toggle opens today again.
            // The game's day is the answer's server time (/User/Info), not this machine's.
            int today = (int)DateTime.Parse((string)System.Text.Json.Nodes.JsonNode.Parse(GameServerProcess.Answers)["/User/Info"]["ServerTime"]).DayOfWeek, other = (today + 1) % 7;
            daily = player.Run("tap EXT_Toggle" + other).Replace("\r", "");
            Assert.Contains("GUIDailyDungeon\n  EXT_DungeonButton [button disabled]\n", daily);
            Assert.Contains("EXT_Toggle" + other + " [button] toggle=on", daily);
            Assert.Contains("EXT_Toggle" + today + " [button] toggle=off", daily);
            Assert.Contains("\n  EXT_Block\n", LobbyTests.Section(daily, "GUIDailyDungeon"));
            string battle = player.Run("tap EXT_Toggle" + today, "tap GUIDailyDungeon/EXT_parentGrid/EXT_ItemPrefab", "tap EXT_DungeonButton", "tap StartBtn");
            Assert.Contains("\nPuzzle\n", battle.Replace("\r", ""));   // the stage starter's /Stage/Start

            // Won, its end goes to the server as a stage's, the result shows the answer's gold, and Confirm goes back to the daily dungeon.
            string[] screens = player.Run("tap AutoButton", "frames 14000", "show", "tap EXT_ConfirmButton").Replace("\r", "").Split("GameManager\n");
            Assert.Contains("/Stage/End {\"StageIndex\":60000" + today + ",\"Token\":\"stage-token-1\",\"IsClear\":true", server.Log);
            Assert.Contains("EXT_GetMoney \"150\"", screens[^2]);
            Assert.Contains("\nGUIDailyDungeon\n  EXT_DungeonButton [button]\n", screens[^1]);
        }
    }
}
