/*
 * Drives the digivice screen, which combines the inventory and team-setting logics for the team
 * use type set by PushDigiVice. OnBegin fills the inventory with DRADEREX items and sets up the
 * team for that type, then shows the contents GUI. The common type also refreshes the collection,
 * and the infinity type forces its toggle button. The logic state reported to the manager depends
 * on the same type.
 */
using Game;
using Game.Lobby;
using Game.User;
using Inventory = Game.Lobby.Inventory;

public class LogicDigiVice : GameLogicIElement
{
    /// <summary>
    /// Fetched from the GUI manager on first use and cached; the two logic getters below follow the
    /// same pattern.
    /// </summary>
    GUIInventoryContents m_inventorycontentsGUI = null;

    GUIInventoryContents InventorycontentsGUI
    {
        get
        {
            if (m_inventorycontentsGUI == null)
            {
                m_inventorycontentsGUI = IManager<GUIManager>.Instance.GetGUIElement<GUIInventoryContents>();
            }
            return m_inventorycontentsGUI;
        }
    }

    Inventory m_logicInventory = null;
    Inventory LogicInventory
    {
        get
        {
            if (m_logicInventory == null)
            {
                m_logicInventory = IManager<LogicManager>.Instance.Get<Inventory>();
            }
            return m_logicInventory;
        }
    }

    TeamSetting m_logicTeamSetting = null;
    TeamSetting LogicTeamSetting
    {
        get
        {
            if (m_logicTeamSetting == null)
            {
                m_logicTeamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            }
            return m_logicTeamSetting;
        }
    }

    public LogicDigiVice()
    {
        MyLogicState = LogicState.DigiVice;
    }

    //디지비타입이 <일반>이면 디지비로 로직을 인식시킨다.
    public override LogicState MyLogicState
    {
        // Any use type other than TS_COMMON reports DigiVice_Infinity, so one class serves both
        // states.
        get
        {
            if (DigiviceUseType == eTeamUseType.TS_COMMON)
            {
                return base.MyLogicState;
            }
            else
            {
                //무한의.
                return LogicState.DigiVice_Infinity;
            }
        }
    }
    
    public override void OnBegin()
    {
        InitInven(DigiviceUseType);
        InitTeam(DigiviceUseType);

        InventorycontentsGUI.Show();

        //일반타입은 디지비 컬렉션 업데이트를 날린다.
        if (DigiviceUseType == eTeamUseType.TS_COMMON)
        {
            var collectionInfo = IManager<UserManager>.Instance.GetCollectInfo();
            collectionInfo.CheckInventory();
        }
        else if (DigiviceUseType == eTeamUseType.TS_INFINITY)
        {
            GUIInventory inven = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            if (inven)
            { 
                //무한같은 경우는 RedBall을 강제적으로 붙여줄 필요가 있다. 그런데 addinventory에서 버튼 transparent한 것 때문에 안되서 강제로 생성..
                inven.ShowToggleDigiviceBtn(GUIInventory.eDigiviceBtnType.INFINITY);
            }
        }
    }

    /// <summary>
    /// Sets the use type first so later calls act on that team. Any open formation list is closed
    /// and the selection cleared, then the team is updated for the type and saved as the current
    /// team setting.
    /// </summary>
    private void InitTeam(eTeamUseType UseType)
    {
        LogicTeamSetting.SetCurTeamUseType(UseType);

        // Team 정보 Update
        LogicTeamSetting.Show();
        if (LogicTeamSetting.State == E_TeamSettingState.FORMATION)
        {
            LogicTeamSetting.HideFormationList();
            LogicTeamSetting.SelectClear();
        }
        LogicTeamSetting.SelectClear();
        LogicTeamSetting.SetRenderActive(true);

        // 변경된 디지전 적용시키기
        LogicTeamSetting.UpdateTeam(UseType);

        // 현재 세팅된 팀 백업
        LogicTeamSetting.SaveCurrentTeamSetting(UseType);
    }

    /// <summary>
    /// Runs in a fixed order: show, set the DRADEREX detail procedure, load the saved sort, reset
    /// the view, then fill the DRADEREX inventory for the use type.
    /// </summary>
    private void InitInven(eTeamUseType UseType)
    {
        LogicInventory.Show();
        LogicInventory.ShowInventoryButton();
        LogicInventory.SetProcedureType(E_ContentsType.DRADEREXDETAILINFOMATION);
        LogicInventory.SettingProcedure();
        LogicInventory.LoadSaveSortType();
        LogicInventory.ResetDefaultShow();
        LogicInventory.InventoryUpdate(UseType, Share.Const_Inventory.E_Type.DRADEREX);
    }
    
    public override void OnEnd()
    {
        RemoveGUIElement();
    }

    public eTeamUseType DigiviceUseType
    {
        get;
        set;
    }
    
    /// <summary>
    /// Stores the use type on the shared instance before the push, because OnBegin and MyLogicState
    /// read it.
    /// </summary>
    public static void PushDigiVice(eTeamUseType UseType)
    {
        LogicDigiVice digivice = IManager<LogicManager>.Instance.Get2<LogicDigiVice>();
        digivice.DigiviceUseType = UseType;
        IManager<LogicManager>.Instance.PushGameLogic<LogicDigiVice>(digivice, true);
    }

    /// <summary>
    /// Hides the contents GUI and both shared logics without removing the GUI element, which OnEnd
    /// does instead.
    /// </summary>
    public override void OnDefaultEnd()
    {
        InventorycontentsGUI.Hide();
        LogicInventory.Hide();
        LogicTeamSetting.Hide();
    }
}
