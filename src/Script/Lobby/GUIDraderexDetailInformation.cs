/*
 * Fills and toggles the lobby detail panel for one owned unit item. SetDraderexInformation is the
 * entry point: it reads the item's level, stats, skills, favor, team and lock data, plus table
 * data, and pushes them into the inspector-wired labels, sprites and buttons through the private
 * Set helpers. GetPointAndLevel caches the favor level and gauge in fields so that Show can redraw
 * the favor icons later. Replies for lock and sell arrive through packet events registered in
 * Start. The team buttons depend on the id last passed to SetActiveTeamSettingButton.
 */
using UnityEngine;

namespace Game.Lobby
{
    public class GUIDraderexDetailInformation : GameGUIIElement
    {
        #region Button
        public UIButton EXT_TeamBatchButton;
        public UIButton EXT_EvolutionButton1;
        public UIButton EXT_EvolutionButton2;
        public UIButton EXT_FavorButton;
        public UIButton EXT_ExceptButton;
        public UIButton EXT_DraderexSellButton;
        public UIButton EXT_Mix;
        public UIButton EXT_Mix2;
        public UIButton EXT_PowerUpButton;

        // 잠금 버튼
        public UILabel EXT_LockButtonText;

        public GameObject EXT_NormalButtons;
        public GameObject EXT_PowerUpButtons;

        // 파워업 아이템 배경
        public GameObject EXT_PowerUpBack;
        #endregion
        #region Label

        public UILabel EXT_Level;
        public UILabel EXT_MaxLevel;
        public UILabel EXT_Exp;

        public UILabel EXT_Attack;
        public UILabel EXT_Critical;
        public UILabel EXT_Defense;
        public UILabel EXT_Hp;
        public UILabel EXT_Speed;

        public UILabel EXT_NameText;
        public UILabel EXT_PowerUpText;

        public UISprite EXT_ExpBar;
        public UILabel EXT_ExpTitle;

        public UITexture EXT_UnitProperty;
        public UILabel EXT_UnitPropertyText;
        #endregion
        #region State
        public GameObject[] EXT_LockIcon;
        public UILabel LockIconLabel;
        #endregion

        #region Team
        public GameObject EXT_TeamSetAble;
        #endregion

        #region SkillUp
        public GameObject EXT_SkillUpButton;
        #endregion
        #region Skill
        public UILabel EXT_LeaderSkillName;
        public UILabel EXT_LeaderSkillInfo;

        public UI2DSprite EXT_LeaderSkillIcon;

        public UI2DSprite EXT_SkillIcon1;
        public UILabel EXT_SkillName1;
        public UILabel EXT_skillInfo1;
        public UILabel EXT_SkillCool1;

        public UI2DSprite EXT_SkillIcon2;
        public UILabel EXT_SkillName2;
        public UILabel EXT_skillInfo2;
        public UILabel EXT_SkillCool2;
        #endregion

        #region FavorInformation
        public UILabel EXT_FavorLevel;
        public UILabel EXT_FavorPercent;
        public UISprite EXT_FavorBar;
        public UISprite[] EXT_FavorSprite;

        public GameObject EXT_FavorMax;
        #endregion

        #region Favor
        #endregion

        #region Grade
        /// <summary>
        /// Awake multiplies these two into the star spacing; with the defaults, 185 × 0.4 gives 74.
        /// </summary>
        public float EXT_GradeWidth = 185.0f;
        public float EXT_GradeClipSize = 0.4f;
        private float m_gradeSapce;
        public UISprite[] EXT_UnitGrade;
        #endregion

        #region TeamLeader
        public GameObject EXT_ChangeTeam;
        public GameObject EXT_ChangeLeader;
        public GameObject EXT_RemoveTeam;

        /// <summary>
        /// One object per team index; ShowTeamLeader turns on at most one of them.
        /// </summary>
        public GameObject[] EXT_TeamLeaderSprite;
        public GameObject EXT_TeamLeaderBG;
        #endregion

        public UILabel PASSIVE_NAME_LABEL;
        public UILabel ACTIVE_NAME_LABEL;

        /// <summary>
        /// Indexed by the numeric value of the unit's property; SetDraderexInfoText uses a null
        /// texture when that value is past the end of the array.
        /// </summary>
        public Texture2D[] EXT_UnitPropertyList;

        #region

        /// <summary>
        /// Written by GetPointAndLevel and read by SetDraderexStat and Show; they start at zero
        /// until an item has been set.
        /// </summary>
        private int     m_nFavorPoint           = 0;
        private int     m_nFavorLevel           = 0;
        private float   m_fFavorGaugeRate       = 0;
        #endregion

        private void Start()
        {
            // Each handler reads its reply from Network.Http under the same path string it was
            // registered with, so both strings must stay identical.
            AddPacketReceiveEvent<Share.Packet.StoC.InvenDraderexLock>("/Inven/DraderexLock", OnInvenDraderexLock);
            AddPacketReceiveEvent<Share.Packet.StoC.InvenDraderexSell>("/Inven/DraderexSell", OnInvenDraderexSell);
        }

        void OnInvenDraderexLock()
        {
            var msg = Network.Http.Instance.GetReceivePakcet<Share.Packet.StoC.InvenDraderexLock>("/Inven/DraderexLock");
            // A missing or failed reply leaves the lock display as it was.
            if (msg == null || msg.ErrorCode != Share.E_ErrorCode.SUCCESS)
                return;

            // The reply's IsLock flag is mapped onto the two lock states and redrawn through
            // SettingLockState.
            Share.E_DraderexState state = msg.IsLock ? Share.E_DraderexState.Lock_ON : Share.E_DraderexState.Lock_OFF;
            SettingLockState(state);
        }

        void OnInvenDraderexSell()
        {
            var msg = Network.Http.Instance.GetReceivePakcet<Share.Packet.StoC.InvenDraderexSell>("/Inven/DraderexSell");
            if (msg == null || msg.ErrorCode != Share.E_ErrorCode.SUCCESS)
                return;
            // A successful sell pops the top game logic from LogicManager instead of refreshing
            // this panel.
            LogicManager.Instance.PopGameLogic();
        }
        bool m_bDisable = false;
        public bool IsDisable { get { return m_bDisable; } }
        #region
        void Awake()
        {
            // Computed once in Awake, so inspector values for width and clip size must be set
            // before the object wakes.
            m_gradeSapce = EXT_GradeWidth * EXT_GradeClipSize;
        }
        #endregion


        public void ShowRemoveTeam(bool bShow)
        {
            EXT_RemoveTeam.SetActive(bShow);
        }

        /// <summary>
        /// When bShow is false, the background and every leader sprite are hidden and nTeamIndex is
        /// ignored.
        /// </summary>
        public void ShowTeamLeader(bool bShow, int nTeamIndex)
        {
            if (bShow == false)
            {
                EXT_TeamLeaderBG.SetActive(false);
                for (int i = 0; i < EXT_TeamLeaderSprite.Length; ++i)
                {
                    EXT_TeamLeaderSprite[i].SetActive(false);
                }
                return;
            }

            EXT_TeamLeaderBG.SetActive(true);

            // Only the sprite at nTeamIndex is turned on; an index outside the array leaves them
            // all off while the background stays visible.
            for (int i = 0; i < EXT_TeamLeaderSprite.Length; ++i)
            {
                if (i == nTeamIndex)
                    EXT_TeamLeaderSprite[i].SetActive(true);
                else
                    EXT_TeamLeaderSprite[i].SetActive(false);
            }
        }
        public void ShowChangeTeamLeader(bool bShow)
        {
            EXT_ChangeLeader.SetActive(bShow);
        }

        /// <summary>
        /// Looks up the inventory's current unit and its table row; if any lookup returns null, no
        /// button is changed.
        /// </summary>
        public void DisableTeamBatchBtn()
        {
            Game.User.Inventory inven = UserManager.Instance.Get<Game.User.Inventory>();
            if (inven == null)
                return;

            Game.User.DraderexItem unitData = inven.GetItem(Share.E_Type.DRADEREX, inven.GetCurrentDraderexID()) as Game.User.DraderexItem;
            if (unitData == null)
                return;

            Game.Table.Unit unit = Game.Table.Manager.Get<Game.Table.Unit>(unitData.Data.Index);
            if (unit == null)
                return;

            // A unit that cannot join a team loses the batch, except and team-setable controls.
            if (unit.TeamsetAble == false)
            {
                EXT_TeamBatchButton.gameObject.SetActive(false);
                EXT_ExceptButton.gameObject.SetActive(false);

                EXT_TeamSetAble.SetActive(false);
            }
            else
            {
                LogicManager logic = LogicManager.Instance;

                TeamSetting setting = logic.Get<TeamSetting>();
                // Uses m_selectDraderexID, the id last given to SetActiveTeamSettingButton, with
                // isSettingAble false. This hides the setable marker and the batch button, and
                // shows the except and change-team objects only when that id is not selected in
                // TeamSetting.
                SetActiveTeamSettingButton(m_selectDraderexID, setting.IsSelect(m_selectDraderexID), false);
            }
        }

        #region
        public override void Show()
        {
            gameObject.SetActive(true);

            for (int i = 0; i < EXT_FavorSprite.Length; ++i)
            {
                EXT_FavorSprite[i].gameObject.SetActive(false);
            }

            // m_nFavorLevel comes from the last GetPointAndLevel call, so Show redraws the favor
            // icons of the item set most recently; the loop stops at the array length.
            for (int i = 0; i < m_nFavorLevel; ++i)
            {
                if (i >= EXT_FavorSprite.Length)
                    break;
    
                EXT_FavorSprite[i].gameObject.SetActive(true);
            }

            // Team buttons are refreshed on every Show, after the panel is active.
            DisableTeamBatchBtn();
        }
        #endregion

        #region
        private GameObject GetChildObj(GameObject source, string strName)
        {
            GameObject targetObj = null;

            for (int i = 0; i < source.transform.childCount; ++i)
            {
                Transform child = source.transform.GetChild(i);
                if ( child.name == strName )
                {
                    targetObj = child.gameObject;
                    break;
                }
            }
            return targetObj;
        }
        #endregion

        #region
        public override void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Picks which button groups and team markers to show for the item, from its power-up
        /// values and its slot in the current team.
        /// </summary>
        private void SetVisibleState(Game.User.DraderexItem draderex)
        {
            // 스킬 레벨업 관련
            if (draderex.Data.PowerUp != 0 && draderex.PowerUp > 0)
            {
                // The skill-up button needs a non-zero power-up limit in the table and at least
                // one power-up on the item.
                EXT_SkillUpButton.SetActive(true);
            }
            else
            {
                EXT_SkillUpButton.SetActive(false);
            }

            // Power-up buttons replace the normal buttons only at max level, with a table limit
            // that is neither 0 nor 999, and while the item's power-up count is still below that
            // limit.
            if (draderex.Data.PowerUp != 0 && draderex.Data.PowerUp != 999 && 
                draderex.Level == draderex.MaxLevel && draderex.PowerUp < draderex.Data.PowerUp )
            {
                EXT_PowerUpButtons.SetActive(true);
                EXT_NormalButtons.SetActive(false);
            }
            else
            {
                EXT_PowerUpButtons.SetActive(false);
                EXT_NormalButtons.SetActive(true);
            }

            int nCheckedTeamIndex = -1;
            LogicManager logic = LogicManager.Instance;
            TeamSetting teamSetting = logic.Get<TeamSetting>();
            var teamInfo = teamSetting.GetTeamInfo();
            // The item is compared with == against each slot of the current team; if none matches,
            // nCheckedTeamIndex stays -1.
            for (int i = 0; i < teamInfo.SlotInfo.Length; ++i)
            {
                if (teamInfo.SlotInfo[i] == draderex)
                {
                    nCheckedTeamIndex = i;
                    break;
                }
            }

            var eTeamUse = teamSetting.GetCurTeamUseType();
            // The saved team index for the current team-use type decides which leader sprite
            // ShowTeamLeader lights.
            var nSelectTeam = TeamSetting.GetSavedTeamUseData(eTeamUse).SelectTeamIndex;
            if (nCheckedTeamIndex >= 0)
            {
                // A team member that is not the leader gets the change-leader and remove buttons;
                // the leader instead gets the leader sprite.
                ShowChangeTeamLeader(teamInfo.LeaderSlotIndex != nCheckedTeamIndex);
                ShowRemoveTeam(teamInfo.LeaderSlotIndex != nCheckedTeamIndex);
                ShowTeamLeader(teamInfo.LeaderSlotIndex == nCheckedTeamIndex, nSelectTeam);
            }

            else
            {
                ShowChangeTeamLeader(false);
                ShowRemoveTeam(false);
                // The -1 is never used as an index, because ShowTeamLeader returns early when
                // bShow is false.
                ShowTeamLeader(false, nCheckedTeamIndex);
            }
        }
        #region
        /// <summary>
        /// Returns without changes when EXT_ExpTitle is unassigned, when there is no level row for
        /// the item's level group and level, or when there is no inventory.
        /// </summary>
        public void SetDraderexInformation(Game.User.DraderexItem draderex)
        {
            if (EXT_ExpTitle == null)
                return;

            Game.Table.UnitLevel unitLevel = Game.Table.Manager.Get<Game.Table.UnitLevel>((int)draderex.Data.LevelGroup, draderex.Level);
            if (unitLevel == null)
                return;

            Game.User.Inventory inven = UserManager.Instance.Get<Game.User.Inventory>();
            if (inven == null)
                return;

            Game.Table.Unit unit = Game.Table.Manager.Get<Game.Table.Unit>(draderex.Data.Index);

            SetDraderexLevel(draderex.Level, draderex.MaxLevel, draderex.Experience, unitLevel.NextEXP);

            // This runs after SetDraderexLevel, so at max level the percentage it wrote into
            // EXT_ExpTitle is replaced by text 709, and both mix buttons are disabled.
            if (draderex.Level >= draderex.MaxLevel)
            {
                EXT_ExpTitle.text = GameText.GetText(709);
                EXT_Mix.isEnabled = false;
                EXT_Mix2.isEnabled = false;
            }
            else
            {
                EXT_Mix.isEnabled = true;
                EXT_Mix2.isEnabled = true;
            }

            Game.Table.Table evolutionTable = Game.Table.Manager.GetTable<Game.Table.Evolution>();
            Game.Table.Evolution evolution;
            bool bCheck = false;
            // Scans every evolution row for one whose Index equals the unit's table index; finding
            // one enables both evolution buttons.
            foreach (var element in evolutionTable.Elements)
            {
                evolution = element.Value as Game.Table.Evolution;
                if (evolution != null && evolution.Index == draderex.Data.Index)
                {
                    Game.Table.Unit evolUnit = Game.Table.Manager.Get<Game.Table.Unit>(evolution.Evol_Index);
                    bCheck = true;
                    break;
                }
            }


            if (bCheck == false)
            {
                EXT_EvolutionButton1.isEnabled = false;
                EXT_EvolutionButton2.isEnabled = false;
            }
            else
            {
                EXT_EvolutionButton1.isEnabled = true;
                EXT_EvolutionButton2.isEnabled = true;
            }


            // SetDraderexStat must run before anything reads the favor fields, since it fills them
            // through GetPointAndLevel.
            SetDraderexStat( draderex );
            SetVisibleState( draderex );
            SetDraderexInfoText(draderex);
            ClearGrade();
            SetDraderexGrade( draderex );


            // The lock display is taken from the item's stored state; a lock reply later changes
            // it through OnInvenDraderexLock.
            SettingLockState(draderex.LockState);



        }
        #endregion

        /// <summary>
        /// Any state other than Lock_OFF is drawn as locked. EXT_LockIcon is indexed by the numeric
        /// enum values, so it needs an entry at each of them.
        /// </summary>
        public void SettingLockState(Share.E_DraderexState state)
        {
            if (state == Share.E_DraderexState.Lock_OFF)
            {
                EXT_LockButtonText.text = GameText.GetText(242);
                EXT_LockIcon[(int)Share.E_DraderexState.Lock_OFF].SetActive(true);
                EXT_LockIcon[(int)Share.E_DraderexState.Lock_ON].SetActive(false);

                LockIconLabel.text = GameText.GetText(69);
            }
            else
            {
                EXT_LockButtonText.text = GameText.GetText(243);
                EXT_LockIcon[(int)Share.E_DraderexState.Lock_OFF].SetActive(false);
                EXT_LockIcon[(int)Share.E_DraderexState.Lock_ON].SetActive(true);

                LockIconLabel.text = GameText.GetText(68);
            }
        }
        #region
        /// <summary>
        /// Example: exp 30 and nextExp 120 give a fill of 0.25 and the text "25%". The division is
        /// in float, so a nextExp of 0 does not throw.
        /// </summary>
        void SetDraderexLevel(int level, int maxLevel, int exp, int nextExp)
        {
            EXT_Level.text = level.ToString();
            EXT_MaxLevel.text = "/" + maxLevel.ToString();

            EXT_Exp.text = exp.ToString() + "/" + nextExp.ToString();

            float fGaugeRate = (float)exp / (float)nextExp;

            EXT_ExpBar.fillAmount = fGaugeRate;

            // The cast truncates, so a rate of 0.999 shows as 99%.
            int nPercent = (int)(fGaugeRate * 100.0f);
            EXT_ExpTitle.text = nPercent.ToString() + "%";
        }
        #endregion
        #region
        /// <summary>
        /// Example: 250 points give level 2, raised to 3 because 2 is below the cap of 4, with a
        /// gauge of 0.5. At 400 points with no power-up the level is 4, which equals the cap, so it
        /// is not raised, and the zero remainder becomes a full gauge of 1.
        /// </summary>
        public void GetPointAndLevel(Game.User.DraderexItem digiItem)
        {
            m_nFavorPoint = digiItem.LovePoint;
            m_nFavorLevel = m_nFavorPoint / 100;

            int nTempLevel = m_nFavorLevel;

            // The level cap is 4, or 5 once the item has any power-up.
            int nMaxLevel = 4;
            if(digiItem.PowerUp > 0)
            {
                nMaxLevel = 5;
            }

            if (m_nFavorLevel < nMaxLevel)
                ++m_nFavorLevel;

            // Points within the current 100-point band, scaled to 0..0.99.
            m_fFavorGaugeRate = m_nFavorPoint % 100 * 0.01f;

            // Only when the point level is exactly the cap with no remainder does the bar show
            // full instead of empty.
            if (nMaxLevel == nTempLevel && m_fFavorGaugeRate == 0)
            {
                m_fFavorGaugeRate = 1;
            }
        }
        #endregion
        #region
        void SetDraderexStat(Game.User.DraderexItem draderex)
        {
            GetPointAndLevel(draderex);

            // The custom format "0,0" groups thousands with the culture separator and pads to two
            // digits, so 1234 shows as "1,234" and 5 as "05".
            EXT_Attack.text = string.Format("{0:0,0}", draderex.Attack);
            // Critical is stored in hundredths of a percent: 1234 shows as "12.34%".
            EXT_Critical.text = string.Format("{0:F2}", (float)draderex.Critical / 100.0f) + "%";
            EXT_Defense.text = string.Format("{0:0,0}", draderex.Defense);
            EXT_Hp.text = string.Format("{0:0,0}", draderex.HP);
            EXT_Speed.text = string.Format("{0:0,0}", (int)draderex.TurnSpeed);

            // With zero power-ups, the label is empty and its background is hidden.
            EXT_PowerUpText.text = draderex.PowerUp == 0 ? string.Empty : string.Format("{0}", draderex.PowerUp);
            EXT_PowerUpBack.SetActive(!(draderex.PowerUp == 0));

            // Only the sprite at index grade − 1 is shown; for grade 3 that is EXT_UnitGrade[2].
            for (int i = 0; i < EXT_UnitGrade.Length; ++i)
            {
                if (i + 1 == GradeExtends.ToInt(draderex.Data.EvGrade))
                {
                    EXT_UnitGrade[i].gameObject.SetActive( true );
                }
                else
                {
                    EXT_UnitGrade[i].gameObject.SetActive( false );
                }
            }

            EXT_FavorBar.fillAmount = m_fFavorGaugeRate;
            EXT_FavorLevel.text = m_nFavorLevel.ToString();
   
            for (int i = 0; i < EXT_FavorSprite.Length; ++i)
            {
                EXT_FavorSprite[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < m_nFavorLevel; ++i)
            {
                if (i >= EXT_FavorSprite.Length)
                    break;
                
                EXT_FavorSprite[i].gameObject.SetActive(true);
            }

            // At or above LovePointMax the max marker replaces the percentage.
            if (m_nFavorPoint >= draderex.LovePointMax)
            {
                EXT_FavorMax.SetActive(true);
                EXT_FavorPercent.gameObject.SetActive(false);
            }
            else
            {
                EXT_FavorMax.SetActive(false);
                EXT_FavorPercent.gameObject.SetActive(true);
                // Below the max, the percentage is the remainder within the current 100-point
                // band: 250 points show "50%".
                float fPercent = m_nFavorPoint % 100;
                EXT_FavorPercent.text = fPercent.ToString() + "%";
            }
        }
        #endregion
        #region
        void SetDraderexGrade( Game.User.DraderexItem draderex )
        {
            int nWantGrade                              = GradeExtends.ToInt(draderex.Data.EvGrade);
            float fStarStartPositionX                   = DraderexGrade.GetGradeStarStartPositionX(m_gradeSapce, nWantGrade);
            for (int i = 0 ; i < nWantGrade ; ++i)
            {
                float fPositionX                        = fStarStartPositionX + ( i * m_gradeSapce );

                if (GradeExtends.ToInt(draderex.Data.EvGrade) > i)
                    continue;

            }
        }
        #endregion
        #region
        void ClearGrade()
        {
        }
        #endregion
        #region
        /// <summary>
        /// Fills the name, leader skill, property and the two skill slots; missing skills clear
        /// their slot.
        /// </summary>
        void SetDraderexInfoText(Game.User.DraderexItem unitData)
        {
            Game.Table.Unit unitTable = unitData.Data;

            EXT_NameText.text = GameText.GetText(unitTable.NameStringIndex);
            // Without a leader skill, the name is blanked, text 204 is shown and the icon is
            // removed.
            if (unitData.LeaderSkill == null)
            {
                EXT_LeaderSkillName.text = System.String.Empty;
                EXT_LeaderSkillInfo.text = GameText.GetText(204);

                EXT_LeaderSkillIcon.sprite2D = null;
            }
            else
            {
                Game.Table.LeaderSkill leaderSkill = unitData.LeaderSkill;
                EXT_LeaderSkillIcon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(leaderSkill.LeaderSkillIconPath);
                EXT_LeaderSkillName.text = GameText.GetText(leaderSkill.NameStringIndex);
                EXT_LeaderSkillInfo.text = unitData.LeaderSkillDesc;
            }

            // The bounds check keeps a property value past the end of the texture list from
            // throwing.
            if (EXT_UnitPropertyList.Length > (int)unitTable.UnitProperty)
                EXT_UnitProperty.mainTexture = EXT_UnitPropertyList[(int)unitTable.UnitProperty];
            else
                EXT_UnitProperty.mainTexture = null;

            EXT_UnitPropertyText.text = GameUtil.GetPropertyName(unitTable.UnitProperty);

            // With no first skill, both skill slots are cleared and the method returns, so the
            // second skill is read only when the first exists.
            if (unitData.Skill1 == null)
            {
                EXT_SkillIcon1.sprite2D = null;
                EXT_SkillName1.text = System.String.Empty;
                EXT_skillInfo1.text = System.String.Empty;
                EXT_SkillCool1.text = System.String.Empty;

                EXT_SkillIcon2.sprite2D = null;
                EXT_SkillName2.text = System.String.Empty;
                EXT_skillInfo2.text = System.String.Empty;
                EXT_SkillCool2.text = System.String.Empty;
                return;
            }

            Game.Table.UnitSkill skill = unitData.Skill1;

            EXT_SkillIcon1.sprite2D = Game.SceneUtility.IconResource.CreateSkillIconSprite(skill.Index);
            EXT_SkillName1.text = GameText.GetText(skill.NameStringIndex);
            // The description text gets the skill's damage_rate as an argument, and the cooldown
            // text 201 gets its turn count.
            EXT_skillInfo1.text = GameText.GetText(skill.DescStringIndex, skill.damage_rate);
            EXT_SkillCool1.text = GameText.GetText(201, skill.TurnCount);

            if (unitData.Skill2 == null)
            {
                EXT_SkillIcon2.sprite2D = null;
                EXT_SkillName2.text = System.String.Empty;
                EXT_skillInfo2.text = System.String.Empty;
                EXT_SkillCool2.text = System.String.Empty;
                return;
            }

            skill = unitData.Skill2;

            EXT_SkillIcon2.sprite2D = Game.SceneUtility.IconResource.CreateSkillIconSprite(skill.Index);
            EXT_SkillName2.text = GameText.GetText(skill.NameStringIndex);
            EXT_skillInfo2.text = GameText.GetText(skill.DescStringIndex, skill.damage_rate);
            EXT_SkillCool2.text = GameText.GetText(201, skill.TurnCount);
        }
 
        #endregion

        long m_selectDraderexID = 0;

        /// <summary>
        /// Stores id for later use by DisableTeamBatchBtn. With isSettingAble true exactly one of
        /// the setable marker and the batch button is shown; with false both are hidden. The except
        /// and change-team objects show whenever isTeamSetting is false.
        /// </summary>
        public void SetActiveTeamSettingButton(long id, bool isTeamSetting, bool isSettingAble)
        {
            m_selectDraderexID = id;
            if (isSettingAble == false)
            {
                EXT_TeamSetAble.SetActive(false);
                EXT_TeamBatchButton.gameObject.SetActive(false);
            }
            else
            {
                EXT_TeamSetAble.SetActive(!isTeamSetting);
                EXT_TeamBatchButton.gameObject.SetActive(isTeamSetting);
            }

            EXT_ExceptButton.gameObject.SetActive(!isTeamSetting);
            EXT_ChangeTeam.gameObject.SetActive(!isTeamSetting);
        }

        /// <summary>
        /// Sets the passive and active section titles from text ids 70109 and 70110.
        /// </summary>
        public override void OnBegin()
        {
            PASSIVE_NAME_LABEL.text = GameText.GetText(70109);
            ACTIVE_NAME_LABEL.text = GameText.GetText(70110);            
        }

        public override void OnUpdate()
        {     
            
        }

        public override void OnEnd()
        {
        }
    }
}
