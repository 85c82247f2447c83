/*
 * Handles input on the stage-start screen: tooltip press and release, closing, team tabs, team
 * setting, and the start buttons for normal stages and PvP. Every start path goes through
 * CheckCanPlay, which runs inventory, team, required item, infinity tower and stamina or carat
 * checks in order, showing a message and returning false at the first failure. Passing starts copy
 * mode, stage type and indices into the Game.Relation.Manager singleton and then send StageStart,
 * InfinityTowerStart or PvpStart through Game.Network.Http. This class holds no fields; state
 * lives in LogicStageStarter, the user Information and the relation manager.
 */
namespace Game.Lobby
{
    using System;
    using System.Text;
    using UnityEngine;

    public class GUIStageStarterEvents : MonoBehaviour
    {
        public void OnCondition()
        {
            string text = GameText.GetText(9100006);
            Game.GUI.MessageBox.ShowOK(text, null, null);
        }

        /// <summary>
        /// Press and release come in pairs: press resets the press time and sets Pressed before
        /// placing tooltip 9100004 at this object's local position, and release clears Pressed,
        /// hides the tooltip and resets the time.
        /// </summary>
        public void OnDeathPress()
        {
            LogicStageStarter starter = IManager<LogicManager>.Instance.Get2<LogicStageStarter>();
            starter.ResetPressTime();
            starter.Pressed = true;
            GameObject my = base.gameObject;
            starter.SetTooltip(9100004, my.transform.localPosition.x, my.transform.localPosition.y, -100f, 100f);
        }

        public void OnDeathRelease()
        {
            LogicStageStarter starter = IManager<LogicManager>.Instance.Get2<LogicStageStarter>();
            starter.Pressed = false;
            starter.HideToolTip();
            starter.ResetPressTime();
        }

        /// <summary>
        /// Same sequence as OnDeathPress, differing only in the tooltip text id.
        /// </summary>
        public void OnSkillPress()
        {
            LogicStageStarter starter = IManager<LogicManager>.Instance.Get2<LogicStageStarter>();
            starter.ResetPressTime();
            starter.Pressed = true;
            GameObject my = base.gameObject;
            starter.SetTooltip(9100005, my.transform.localPosition.x, my.transform.localPosition.y, -100f, 100f);
        }

        public void OnSkillRelease()
        {
            LogicStageStarter starter = IManager<LogicManager>.Instance.Get2<LogicStageStarter>();
            starter.Pressed = false;
            starter.HideToolTip();
            starter.ResetPressTime();
        }

        /// <summary>
        /// Pops the top game logic from LogicManager; OnClose reuses this.
        /// </summary>
        public void OnHide()
        {
            IManager<LogicManager>.Instance.PopGameLogic();
        }

        public void OnClose()
        {
            this.OnHide();
            LogicStageStarter starter = IManager<LogicManager>.Instance.Get2<LogicStageStarter>();
            switch (starter.GetStageData().StageType)
            {
                case E_StageType.INFINITYTOWER:
                case E_StageType.TRIAL:
                case E_StageType.DAILYDUNGEON:
                case E_StageType.PVP:
                    break;
            }
        }

        /// <summary>
        /// Returns true only when a plain start may proceed; each failing check shows its own
        /// dialog and returns false. The carat-start branch near the end starts the game itself and
        /// also returns false, so a caller that starts on true does not start a second time.
        /// </summary>
        private bool CheckCanPlay(eTeamUseType UseType)
        {
            LogicStageStarter starter = IManager<LogicManager>.Instance.Get2<LogicStageStarter>();
            Inventory inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            // Checks stop at the first failure, so an inventory that reports no empty slot hides
            // any team or item problem behind message 609.
            if (!inventory.IsEmptySlot())
            {
                Game.GUI.MessageBox.ShowConfirm(GameText.GetText(609), NGUIText.Alignment.Automatic);
                return false;
            }
            Game.User.Team team = IManager<UserManager>.Instance.Get<Game.User.Team>();
            bool flag2 = false;
            // The team passes if at least one slot of the team picked by SelectTeamIndex is
            // non-null; an all-null slot list shows message 620.
            foreach (Game.User.DraderexItem item in team.GetTeam(UseType, starter.SelectTeamIndex).SlotInfo)
            {
                if (item != null)
                {
                    flag2 = true;
                }
            }
            if (!flag2)
            {
                Game.GUI.MessageBox.ShowConfirm(GameText.GetText(620), NGUIText.Alignment.Automatic);
                return false;
            }
            // Checks one stage requirement. Index 0 means no requirement and passes without
            // touching the builder. The first non-zero index writes the header text and a red
            // colour tag, even when that item is owned; a missing item appends a newline and its
            // material name and fails.
            Func<int, StringBuilder, bool> func = delegate (int index, StringBuilder builder) {
                if (index == 0)
                {
                    return true;
                }
                if (builder.Length <= 0)
                {
                    builder.Append(GameText.GetText(71540));
                    builder.Append("[ff0000]");
                }
                if (inventory.GetItemCountByIndex(index) <= 0)
                {
                    builder.Append("\n");
                    builder.Append(Game.SceneUtility.ItemText.GetName(Share.E_Type.MATERIAL, index, 0));
                    return false;
                }
                return true;
            };
            // IsTeamSetting and the start packet use the index from GetCurrentTeam, while the slot
            // check above used SelectTeamIndex.
            int teamIndex = starter.GetCurrentTeam();
            TeamSetting setting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            if (!setting.IsTeamSetting(UseType, teamIndex))
            {
                Game.GUI.MessageBox.ShowConfirm(GameText.GetText(70003), NGUIText.Alignment.Automatic);
                return false;
            }
            LogicStageStarter.StageData stageData = starter.GetStageData();
            Game.Table.Stage stage = Game.Table.Manager.Get<Game.Table.Stage>(stageData.StageIndex);
            StringBuilder builder2 = new StringBuilder();
            // The && and || short-circuit, so only the first missing item is listed. Example:
            // ReqItem01 = 0 passes, ReqItem02 = 5 with none held writes the header, tag and its
            // name and returns false, ReqItem03 is never checked, and the dialog shows that one
            // name.
            if (!(func(stage.ReqItem01, builder2) && func(stage.ReqItem02, builder2)) || !func(stage.ReqItem03, builder2))
            {
                Game.GUI.MessageBox.ShowConfirm(builder2.ToString(), NGUIText.Alignment.Automatic);
                return false;
            }
            if (UseType == eTeamUseType.TS_INFINITY)
            {
                // CheckCanInfityStart codes -1 and -2 share one message and -3 has another; any
                // other value lets the checks continue.
                int num2 = setting.CheckCanInfityStart();
                if ((num2 == -1) || (num2 == -2))
                {
                    Game.GUI.MessageBox.ShowConfirm(GameText.GetText(0x25a), NGUIText.Alignment.Automatic);
                    return false;
                }
                if (num2 == -3)
                {
                    Game.GUI.MessageBox.ShowConfirm(GameText.GetText(0x25b), NGUIText.Alignment.Automatic);
                    return false;
                }
                // If the day has rolled over, OK sends the player to the Title scene instead of
                // starting.
                if (Game.User.Information.IsPassedToDay())
                {
                    Game.GUI.MessageBox.ShowOK("날짜가 변경되었습니다. 로그인후 다시 시도해주세요", delegate {
                        SceneManager.Instance.ChangeScene(E_Scene.Title, true);
                    }, null);
                    return false;
                }
            }
            Game.User.Information information = IManager<UserManager>.Instance.Get<Game.User.Information>();
            int stamina = stage.Stamina;
            // The event stamina rate is a percentage applied with ceiling division, skipped when
            // there is no ServerEventTotal, at rate 100, or for ZoneIndex 999. Example: stamina 5
            // at rate 50 gives (250 + 99) / 100 = 3.
            if ((information.ServerEventTotal != null) && (information.ServerEventTotal.EventStaminaRate != 100) && (stage.ZoneIndex != 999))
            {
                stamina = ((stamina * information.ServerEventTotal.EventStaminaRate) + 0x63) / 100;
            }
            // Stamina is checked as STAGE_STAMINA whatever the stage type, and the result is used
            // only when the stage has no carat start.
            bool flag3 = information.IsEnoughStamina(Share.Const_Stamina.E_StaminaType.STAGE_STAMINA, stamina);
            this.IsExcuteCaratStartType(stageData.StageIndex);
            // The carat cost scales with DailyDungeonClearCount and then the event carat rate,
            // rounded up: clear count 2 and NeedCaratStart 30 give 60, and rate 150 turns that
            // into (9000 + 99) / 100 = 90.
            int neddCarat = information.DailyDungeonClearCount * stage.NeedCaratStart;
            if ((information.ServerEventTotal != null) && (information.ServerEventTotal.EventCaratRate != 100))
            {
                neddCarat = ((neddCarat * information.ServerEventTotal.EventCaratRate) + 0x63) / 100;
            }
            // Evaluated once, before any dialog, and captured by action2, so carats gained or
            // spent while the dialog is open are not seen.
            bool isExecuteCaratStart = information.Carat >= neddCarat;
            // On OK, too few carats lead to the BuyRuby prompt; otherwise the game starts as a
            // carat start and the team index is applied.
            System.Action action2 = delegate {
                if (!isExecuteCaratStart)
                {
                    this.BuyRuby();
                }
                else
                {
                    this.GameStart(stageData, teamIndex, true);
                    starter.ApplyTeamIndex(UseType);
                }
            };
            // Stages with a carat start bypass the stamina check. A non-zero cost asks for
            // confirmation first; a zero cost, for example with no clears yet, starts at once with
            // isCaratStart true.
            if (stage.NeedCaratStart > 0)
            {
                if ((information.DailyDungeonClearCount * stage.NeedCaratStart) > 0)
                {
                    Game.GUI.MessageBox.ShowOKCancel(GameText.GetText(600024, new object[] { neddCarat }), action2, null);
                    return false;
                }
                this.GameStart(stageData, teamIndex, true);
                starter.ApplyTeamIndex(UseType);
                return false;
            }
            // Without enough stamina the lobby's stamina purchase flow runs, with BuyRuby passed
            // as its callback.
            if (!flag3)
            {
                LogicMainLobby lobby = IManager<LogicManager>.Instance.Get2<LogicMainLobby>();
                lobby.BuyStamina(true, new System.Action(this.BuyRuby));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends a PvP start after running CheckCanPlay again for the common team and rechecking
        /// the season end; bUseRuby chooses between paying the carat amount in IntegerValue 0x3b
        /// and spending one PvP stamina.
        /// </summary>
        private void StartPvP(bool bUseRuby)
        {
            eTeamUseType teamUseType = eTeamUseType.TS_COMMON;
            if (this.CheckCanPlay(teamUseType))
            {
                Game.User.Information info = IManager<UserManager>.Instance.Get<Game.User.Information>();
                System.DateTime sysDate = SynchronizationTime.GetSysDate();
                // The season counts as over when the time left is zero or negative.
                if ((info.SeasonPvPEndTime - sysDate).Ticks <= 0L)
                {
                    Game.GUI.MessageBox.ShowError(GameText.GetText(0x91), null);
                }
                else
                {
                    Game.User.Information information2 = IManager<UserManager>.Instance.Get<Game.User.Information>();
                    if (bUseRuby)
                    {
                        Game.Table.IntegerValue value3 = Game.Table.Manager.Get<Game.Table.IntegerValue>(0x3b);
                        if (information2.Carat < value3.Value)
                        {
                            string text = GameText.GetText(0x90);
                            Game.GUI.MessageBox.ShowError(text, null);
                            return;
                        }
                    }
                    else if (!information2.IsEnoughStamina(Share.Const_Stamina.E_StaminaType.PVP_STAMINA, 1))
                    {
                        string text2 = GameText.GetText(0x8f);
                        Game.GUI.MessageBox.ShowError(text2, null);
                        return;
                    }
                    LogicStageStarter starter = IManager<LogicManager>.Instance.Get2<LogicStageStarter>();
                    // Selected buff IDs are rebuilt from scratch on each attempt, so IDs from an
                    // earlier attempt do not carry over.
                    IManager<Game.Relation.Manager>.Instance.ClearPvPItemUseID();
                    int num = 0;
                    GUIStarterStage stage = starter.MyGUIElement as GUIStarterStage;
                    System.Collections.Generic.List<UnityEngine.GameObject> buffItems = stage.GetBuffItems();
                    // Adds up the buy price of each selected buff item and records its shop ID.
                    for (int i = 0; i < buffItems.Count; i++)
                    {
                        GUIPvP_VolatileItem component = buffItems[i].GetComponent<GUIPvP_VolatileItem>();
                        if (component.IsSelect())
                        {
                            num += component.GetBuyMoney();
                            IManager<Game.Relation.Manager>.Instance.AddPvPItemUseID(component.GetBuffShopID());
                        }
                    }
                    // If the buffs cost more than the held money, the recorded IDs are cleared
                    // again and OK hides the starter and opens the main shop on tab 2.
                    if (information2.Money < num)
                    {
                        IManager<Game.Relation.Manager>.Instance.ClearPvPItemUseID();
                        System.Action action = delegate {
                            GUIStarterStage starterStage = starter.MyGUIElement as GUIStarterStage;
                            starterStage.Hide();
                            LogicMarket.PushMarket(E_ShopType.MAINSHOP, 2);
                        };
                        string text3 = GameText.GetText(0x8d);
                        Game.GUI.MessageBox.ShowOKCancel(text3, action, null);
                    }
                    else
                    {
                        LogicStageStarter.StageData stageData = starter.GetStageData();
                        int teamIndex = starter.GetCurrentTeam();
                        // Relation manager state is set before the packet is sent, and StageType
                        // is set to PVP whatever stageData holds.
                        IManager<Game.Relation.Manager>.Instance.NextGameMode = LogicStageStarter.ConvertStageTypeToGameMode(stageData.StageType);
                        IManager<Game.Relation.Manager>.Instance.StageType = E_StageType.PVP;
                        IManager<Game.Relation.Manager>.Instance.PVEContentsIndex = stageData.ContentsIndex;
                        IManager<Game.Relation.Manager>.Instance.PVEStageIndex = stageData.StageIndex;
                        IManager<Game.Relation.Manager>.Instance.InfinityToken = string.Empty;
                        Share.Packet.CtoS.PvpStart start = new Share.Packet.CtoS.PvpStart();
                        start.isUseCarat = bUseRuby;
                        // Copies the relation manager's used-buff list into the packet one entry
                        // at a time.
                        System.Collections.Generic.List<int> usedPvPBuff = IManager<Game.Relation.Manager>.Instance.GetUsedPvPBuff();
                        for (int j = 0; j < usedPvPBuff.Count; j++)
                        {
                            start.pvpBuffList.Add(usedPvPBuff[j]);
                        }
                        // The TS_COMMON team index is applied before the request goes out.
                        starter.ApplyTeamIndex(teamUseType);
                        Game.Network.Http.Instance.Send(start, true, null);
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for the PvP button. With PvP stamina left it plays on stamina; without it,
        /// it offers a carat start priced by IntegerValue 0x3b and, on OK, rechecks the carats and
        /// either points to the ruby shop or calls StartPvP(true).
        /// </summary>
        public void OnClickPVPStart()
        {
            if (this.CheckCanPlay(eTeamUseType.TS_COMMON))
            {
                System.Action GotoRubyShop = delegate {
                    LogicMarket.PushMarket(E_ShopType.MAINSHOP, 1);
                };
                Game.User.Information information = IManager<UserManager>.Instance.Get<Game.User.Information>();
                System.Action action2 = delegate {
                    Game.Table.IntegerValue value2 = Game.Table.Manager.Get<Game.Table.IntegerValue>(0x3b);
                    if (information.Carat < value2.Value)
                    {
                        string text = GameText.GetText(0x8e);
                        Game.GUI.MessageBox.ShowError(text, GotoRubyShop);
                    }
                    else
                    {
                        this.StartPvP(true);
                    }
                };
                if (!information.IsEnoughStamina(Share.Const_Stamina.E_StaminaType.PVP_STAMINA, 1))
                {
                    Game.Table.IntegerValue arg = Game.Table.Manager.Get<Game.Table.IntegerValue>(0x3b);
                    string text = string.Format(GameText.GetText(0x8c), arg.Value);
                    Game.GUI.MessageBox.ShowOKCancel(text, action2, null);
                }
                else
                {
                    Game.User.Information information2 = IManager<UserManager>.Instance.Get<Game.User.Information>();
                    System.DateTime sysDate = SynchronizationTime.GetSysDate();
                    // The season end is checked here and again inside StartPvP.
                    if ((information2.SeasonPvPEndTime - sysDate).Ticks <= 0L)
                    {
                        Game.GUI.MessageBox.ShowError(GameText.GetText(0x91), null);
                    }
                    else
                    {
                        this.StartPvP(false);
                    }
                }
            }
        }

        /// <summary>
        /// The team type comes from the starter GUI; when CheckCanPlay passes, the game starts
        /// without carat and the team index is applied afterwards.
        /// </summary>
        public void OnClickStart()
        {
            LogicStageStarter starter = IManager<LogicManager>.Instance.Get2<LogicStageStarter>();
            GUIStarterStage stage = starter.MyGUIElement as GUIStarterStage;
            eTeamUseType currentUseTeamType = stage.GetCurrentUseTeamType();
            if (this.CheckCanPlay(currentUseTeamType))
            {
                LogicStageStarter.StageData stageData = starter.GetStageData();
                int teamIndex = starter.GetCurrentTeam();
                this.GameStart(stageData, teamIndex, false);
                starter.ApplyTeamIndex(currentUseTeamType);
            }
        }

        /// <summary>
        /// Used when stamina or carats run short; OK goes through MarketOpen to the main shop on
        /// tab 1.
        /// </summary>
        public void BuyRuby()
        {
            Game.GUI.MessageBox.ShowOKCancel(GameText.GetText(600026), new System.Action(this.MarketOpen), null);
        }

        public void MarketOpen()
        {
            LogicMarket.PushMarket(E_ShopType.MAINSHOP, 1);
        }

        /// <summary>
        /// Locked tabs explain themselves only for indices 2, 3 and 4, each with a hard-coded
        /// message; other locked indices do nothing. Open tabs are selected for the current team
        /// type.
        /// </summary>
        public void OnSelectTab()
        {
            LogicStageStarter starter = IManager<LogicManager>.Instance.Get2<LogicStageStarter>();
            GUIStarterStage stage = starter.MyGUIElement as GUIStarterStage;
            Game.GUI.IntIndex component = UIButton.current.gameObject.GetComponent<Game.GUI.IntIndex>();
            eTeamUseType currentUseTeamType = stage.GetCurrentUseTeamType();
            if (!starter.IsOpenTeam(currentUseTeamType, component.Index))
            {
                if (component.Index == 2)
                {
                    Game.GUI.MessageBox.ShowConfirm("이 팀은 10레벨부터 사용 할 수 있습니다.", NGUIText.Alignment.Automatic);
                }
                if ((component.Index == 3) || (component.Index == 4))
                {
                    Game.GUI.MessageBox.ShowConfirm("이 팀은 20레벨부터 사용 할 수 있습니다.", NGUIText.Alignment.Automatic);
                }
            }
            else
            {
                starter.SelectTabByTeamIndex(currentUseTeamType, component.Index);
            }
        }

        /// <summary>
        /// Switches to team editing: TeamSetting is shown and loaded with the stored selected team
        /// for its current use type, the inventory is filled with DRADEREX items for that type and
        /// shown, and the GUICyberworld screen is hidden.
        /// </summary>
        public void OnClickTeamSetting()
        {
            Game.User.Team team = IManager<UserManager>.Instance.Get<Game.User.Team>();
            TeamSetting setting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            setting.Show();
            eTeamUseType curTeamUseType = setting.GetCurTeamUseType();
            setting.UpdateTeam(curTeamUseType, team.GetSelectTeamIndex(curTeamUseType));
            Game.Lobby.Inventory inventory = IManager<LogicManager>.Instance.Get<Game.Lobby.Inventory>();
            inventory.InventoryUpdate(curTeamUseType, Share.Const_Inventory.E_Type.DRADEREX);
            inventory.SetProcedureType(E_ContentsType.DRADEREXDETAILINFOMATION);
            inventory.SettingProcedure();
            inventory.Show();
            Game.Lobby.GUICyberworld world = IManager<GUIManager>.Instance.GetGUIElement<Game.Lobby.GUICyberworld>();
            world.Hide();
        }

        /// <summary>
        /// Copies mode, stage type, contents index and stage index into the relation manager and
        /// clears InfinityToken before any packet is sent.
        /// </summary>
        private void GameStart(LogicStageStarter.StageData stageData, int teamIndex, bool isCaratStart)
        {
            IManager<Game.Relation.Manager>.Instance.NextGameMode = LogicStageStarter.ConvertStageTypeToGameMode(stageData.StageType);
            IManager<Game.Relation.Manager>.Instance.StageType = stageData.StageType;
            IManager<Game.Relation.Manager>.Instance.PVEContentsIndex = stageData.ContentsIndex;
            IManager<Game.Relation.Manager>.Instance.PVEStageIndex = stageData.StageIndex;
            IManager<Game.Relation.Manager>.Instance.InfinityToken = string.Empty;
            // Infinity tower starts send only the stage index; the team index and carat flag are
            // not part of that packet.
            if (stageData.StageType == E_StageType.INFINITYTOWER)
            {
                Share.Packet.CtoS.InfinityTowerStart start = new Share.Packet.CtoS.InfinityTowerStart();
                start.StageIndex = stageData.StageIndex;
                Game.Network.Http.Instance.Send(start, true, null);
            }
            else
            {
                Game.Network.Http.Instance.Send(new Share.Packet.CtoS.StageStart(stageData.StageIndex, teamIndex, isCaratStart), true, null);
            }
        }

        /// <summary>
        /// Maps a stage type to its stamina pool: MAIN, SUDDENLY, DAILYDUNGEON and BOSS share
        /// STAGE_STAMINA, and unlisted types such as PVP return MAX.
        /// </summary>
        private Share.Const_Stamina.E_StaminaType GetStaminaType(E_StageType stageType)
        {
            Share.Const_Stamina.E_StaminaType stage_STAMINA = Share.Const_Stamina.E_StaminaType.MAX;
            switch (stageType)
            {
                case E_StageType.MAIN:
                    stage_STAMINA = Share.Const_Stamina.E_StaminaType.STAGE_STAMINA;
                    break;

                case E_StageType.RAID:
                    stage_STAMINA = Share.Const_Stamina.E_StaminaType.RAID_STAMINA;
                    break;

                case E_StageType.TRIAL:
                    stage_STAMINA = Share.Const_Stamina.E_StaminaType.TRIAL_STAMINA;
                    break;

                case E_StageType.SUDDENLY:
                    stage_STAMINA = Share.Const_Stamina.E_StaminaType.STAGE_STAMINA;
                    break;

                case E_StageType.INFINITYTOWER:
                    stage_STAMINA = Share.Const_Stamina.E_StaminaType.INFINITYTOWER_STAMINA;
                    break;

                case E_StageType.DAILYDUNGEON:
                    stage_STAMINA = Share.Const_Stamina.E_StaminaType.STAGE_STAMINA;
                    break;

                case E_StageType.BOSS:
                    stage_STAMINA = Share.Const_Stamina.E_StaminaType.STAGE_STAMINA;
                    break;
            }
            return stage_STAMINA;
        }

        /// <summary>
        /// Returns 50 for DAILYDUNGEON and 1 for every other type, including types not listed.
        /// </summary>
        private int GetStartNeedCarat(E_StageType stageType)
        {
            int num = 1;
            switch (stageType)
            {
                case E_StageType.MAIN:
                    num = 1;
                    break;

                case E_StageType.RAID:
                    num = 1;
                    break;

                case E_StageType.PVP:
                    num = 1;
                    break;

                case E_StageType.TRIAL:
                    num = 1;
                    break;

                case E_StageType.SUDDENLY:
                    num = 1;
                    break;

                case E_StageType.INFINITYTOWER:
                    num = 1;
                    break;

                case E_StageType.DAILYDUNGEON:
                    num = 50;
                    break;
            }
            return num;
        }

        /// <summary>
        /// True when the stage row has a positive NeedCaratStart.
        /// </summary>
        private bool IsExcuteCaratStartType(int stageIndex)
        {
            Game.Table.Stage stage = Game.Table.Manager.Get<Game.Table.Stage>(stageIndex);
            return (0 < stage.NeedCaratStart);
        }
    }
}
