/*
 * Drives the cyber-world lobby screen, which switches between a world view of sections and a
 * stage-zone view of one section's stages. OnBegin collects three GUI elements, the user's
 * Cyberworld and Information records and the stage-map renderer. It then resolves the world to
 * open from the newest or last-saved stage and calls InitWorld for the current zone type. The
 * selected difficulty lives on the shared Cyberworld record, so both views, the difficulty buttons
 * and the static PushCyberWorld entry points read and write one value. Unlocked difficulties, open
 * sections and each stage's drawn state all come from scanning the Stage table against ClearMaps.
 */
using Share;
using Game.Table;
using Game.User;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Team = Game.User.Team;

namespace Game.Lobby
{
    public class LogicCyberworld : GameLogicIElement
    {
        /// <summary>
        /// Picks which of the two views InitWorld builds: the world with its sections, or the
        /// stages of one section.
        /// </summary>
        public enum ZoneType
        {
            CyberWorld,
            StageZone,
        }

        /// <summary>
        /// Stage index where the cleared-stage walk in CurrentZone begins when neither the newest
        /// stage nor the saved stage can be used.
        /// </summary>
        private const int STAGE_START_INDEX = 110100;
        /// <summary>
        /// Number of difficulty levels, 0 to 2, that SettingDefaultDifficultWorld tests per
        /// section; SettingDefaultDifficultStage counts the difficulty buttons instead.
        /// </summary>
        private const int max_diff = 3;

        private ZoneType m_zoneType = ZoneType.CyberWorld;
        /// <summary>
        /// GUI elements fetched in OnBegin with slots 0, 1 and 2; the show, hide and draw methods
        /// below use them without null checks, so OnBegin must have run first.
        /// </summary>
        private GUICyberworld m_uiCyberworld = null;
        private GUIStageZone m_uiStageZone = null;
        private GUICyberworldFront m_cyberworldFont = null;

        /// <summary>
        /// Shared per-user record holding the newest stage, zone, selected world and selected
        /// difficulty, so values set here persist after this screen ends.
        /// </summary>
        private Cyberworld m_cyberworld = null;
        /// <summary>
        /// Supplies ClearMaps, keyed by stage index, which decides cleared state, death and skill
        /// marks and difficulty unlocking, plus the tutorial step.
        /// </summary>
        private Information m_information = null;

        /// <summary>
        /// Draws the team leader's model on the stage map; it is hidden on each zone redraw and
        /// when the screen ends.
        /// </summary>
        private RenderStageMap m_renderState = null;

        /// <summary>
        /// Section (WorldZone index) the zone view draws; PushCyberWorld sets it before the logic
        /// is pushed.
        /// </summary>
        public int CurrentSectionIndex = 0;

        private E_StageType m_stageType = E_StageType.MAX;

        public bool IsNewSectionAni = false;

        public LogicCyberworld()
        {
            MyLogicState = LogicState.Cyberworld;
        }

        /// <summary>
        /// The getter is private, so outside code can only assign the zone type; assigning alone
        /// does not rebuild the view, while SetZoneType does.
        /// </summary>
        public ZoneType CurrentZoneType
        {
            private get { return m_zoneType; }
            set { m_zoneType = value; }
        }

        public void SetZoneType(ZoneType type)
        {
            CurrentZoneType = type;
            InitWorld();
        }

        public E_StageType StageType
        {
            set { m_stageType = value; }
        }

        /// <summary>
        /// Section index last passed to RedrawStageZone, recorded before any fallback to zone 0.
        /// </summary>
        public int SelectedZoneIndex { get; set; }

        /// <summary>
        /// Builds the view for CurrentZoneType. The world branch hides the zone view, refreshes the
        /// difficulty buttons for the whole world, adds the sections open at the selected
        /// difficulty and shows the world name. The zone branch hides the world view, draws
        /// CurrentSectionIndex with the current difficulty, and only then re-evaluates the buttons
        /// and difficulty for that section.
        /// </summary>
        public void InitWorld()
        {
            if (CurrentZoneType == ZoneType.CyberWorld)
            {
                IsNewSectionAni = false;

                //  스테이지 존 숨기기
                HideStageZone();

                // 월드 가져오기
                ShowCyberWorld();

                // 선택된 월드에 따른 백그라운드 이미지 요청.
                SettingDifficultButtonWorld();

                // 월드 하위 섹션 그리기.
                OpenWorldSection();

                // 접속 이펙트.
                ShowNetworkInEffect();

                // 씬정보 연출하기.
                var logicMainLobby = IManager<LogicManager>.Instance.Get2<LogicMainLobby>();
                // Relies on SelectedWorld, which CurrentZone or SelectWorld has already set.
                logicMainLobby.ShowSceneInfo(m_cyberworld.SelectedWorld.NameStringIndex, (int)E_ShowSceneInfoTypes.Common);
            }
            else
            {
                Hide();
                ShowDifficultButton();
                RedrawStageZone(CurrentSectionIndex);

                SettingDefaultDifficultStage();
            }
        }

        private void ShowCyberWorld()
        {
            m_uiCyberworld.Show();
            m_cyberworldFont.Show();
        }

        /// <summary>
        /// Hides the world UI and its front layer; the zone branch of InitWorld calls this before
        /// drawing stages.
        /// </summary>
        public void Hide()
        {
            m_uiCyberworld.Hide();
            m_cyberworldFont.Hide();
        }

        public void ShowStageZone()
        {
            m_uiStageZone.Show();
        }

        public void ShowDifficultButton()
        {
            m_uiCyberworld.ShowDifficultButton();
        }

        public void HideStageZone()
        {
            // The renderer is hidden too, so the leader model does not remain over the world view.
            m_renderState.Hide();
            m_uiStageZone.Hide();
            m_cyberworldFont.Hide();
        }

        public void ShowStageZoneOpenAnimation()
        {

        }

        /// <summary>
        /// Order matters: CurrentZone sets SelectedWorld and may default SelectedDifficult,
        /// RedrawWorld and SettingDefaultDifficultWorld depend on both, and InitWorld needs every
        /// field fetched here.
        /// </summary>
        public override void OnBegin()
        {
            m_uiCyberworld = GetGUIElement<GUICyberworld>(0, string.Empty);
            m_uiStageZone = GetGUIElement<GUIStageZone>(1, string.Empty);
            m_cyberworldFont = GetGUIElement<GUICyberworldFront>(2, string.Empty);
            m_cyberworld = IManager<UserManager>.Instance.GetCyberworld();
            m_information = IManager<UserManager>.Instance.GetInformation();
            m_renderState = RenderManager.Get<RenderStageMap>();

            CurrentZone();

            RedrawWorld(m_cyberworld.SelectedWorld.Index);
            SettingDefaultDifficultWorld();

            Sound.Player.BGM(Sound.E_Type.BGM_STAGE);

            InitWorld();
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
            // The null check covers an end that happens before OnBegin has assigned the renderer.
            if (m_renderState != null)
                m_renderState.Hide();

            RemoveGUIElement();
        }

        public override void OnDefaultEnd()
        {
            base.OnDefaultEnd();

            m_renderState.Hide();
        }

        // 최초 진입시 보여줄 각종 조건들.
        private void CurrentZone()
        {
            // Resolves the stage the screen opens on. A missing NewStage, or one whose ZoneIndex
            // is 999, is replaced by the stage saved under Last_Stage. If that is still unusable,
            // the walk below follows FindNextStage from STAGE_START_INDEX. The chosen stage then
            // fixes WorldZone and SelectedWorld, and sets SelectedDifficult only while it is still
            // -1.
            int nNewStageIndex = 0;
            if (m_cyberworld.NewStage == null || m_cyberworld.NewStage.ZoneIndex == 999)
            {
                if (SaveData.Instance.ContainKey("Last_Stage"))
                {
                    int lastStageIndex = SaveData.Instance.GetInt("Last_Stage", 0);

                    nNewStageIndex = lastStageIndex;

                    m_cyberworld.NewStage = Manager.Get<Stage>(lastStageIndex);
                }

                // 마지막 스테이지와 상관 없이. 가장 높은 스테이지 번호 선택
                if (m_cyberworld.NewStage == null || m_cyberworld.NewStage.ZoneIndex == 999)
                {
                    nNewStageIndex = STAGE_START_INDEX;
                    // The walk stops when the current stage is uncleared, is missing from the
                    // table, has no next stage (0), or has an uncleared next stage, and it is
                    // capped at 100000 steps. Example: if 110100 and its next stage are cleared
                    // and the one after is not, nNewStageIndex ends on that uncleared third stage.
                    // If 110100 itself is uncleared, the loop never runs and 110100 is used.
                    for (int i = 0; i < 100000 && m_information.ClearMaps.ContainsKey(nNewStageIndex); ++i) // 무한 방지.
                    {
                        if(Manager.ContainsKey<Stage>(nNewStageIndex) == false)
                            break;

                        Stage newStageData = Manager.Get<Stage>(nNewStageIndex);
                        int nResultNewStageIndex = Game.Network.Process.Reward.FindNextStage(newStageData);
                        if (nResultNewStageIndex == 0)
                            break;

                        nNewStageIndex = nResultNewStageIndex;

                        if (m_information.ClearMaps.ContainsKey(nResultNewStageIndex) == false)
                            break;
                    }

                    m_cyberworld.NewStage = Manager.Get<Stage>(nNewStageIndex);
                }
            }

            // NewStage must be non-null here; its zone determines the world shown.
            m_cyberworld.WorldZone = Manager.Get<WorldZone>(m_cyberworld.NewStage.ZoneIndex);
            m_cyberworld.SelectedWorld = Manager.Get<World>(m_cyberworld.WorldZone.WorldIndex);

            // -1 means no difficulty has been chosen yet; an existing choice, such as one set by
            // PushCyberWorld, is kept.
            if(m_cyberworld.SelectedDifficult == -1)
                m_cyberworld.SelectedDifficult = m_cyberworld.NewStage.Difficult;
        }

        public void ShowNetworkInEffect()
        {
            m_uiCyberworld.ShowNetworkInEffect();
        }

        public void RedrawStageZone()
        {
            RedrawStageZone(CurrentSectionIndex);
        }

        /// <summary>
        /// Draws only stage 199999 as a NEW stage, places the leader model on its map position, and
        /// returns the created GameObject; RedrawStageZone skips this same index.
        /// </summary>
        public GameObject DrawTutorialStageZone()
        {
            Stage stage = Manager.Get<Stage>(199999);

            Team team = IManager<UserManager>.Instance.Get<Team>();

            DraderexItem leaderDraderex = team.GetLeader(eTeamUseType.TS_COMMON);
            m_renderState.ShowDraderex(leaderDraderex.Data.UnitPath, new Vector2(stage.PosX, stage.PosY));

            return m_uiStageZone.DrawStage(E_StageState.NEW, stage.Index, GameText.GetText(stage.StringIndex),
                new Vector2(stage.PosX, stage.PosY), false, false, true);
        }

        /// <summary>
        /// Rebuilds the zone view for one section at SelectedDifficult: clears it, draws the
        /// background and name, then walks that section's stages in table order, drawing each with
        /// a road from the previous stage. Cleared stages are CLEAR. The first uncleared stage that
        /// is first in the list or directly follows the last cleared one is NEW and gets the leader
        /// model. Every other uncleared stage is LOCK_STAGE.
        /// </summary>
        public void RedrawStageZone(int index)
        {
            int difficult = m_cyberworld.SelectedDifficult;

            ShowStageZone();
            
            m_uiStageZone.ClearStageZone();

            Vector2 roadStartV = Vector2.zero;
            Vector2 roadEndV = Vector2.zero;
            Vector2 temp = Vector2.zero;

            SelectedZoneIndex = index;

            WorldZone stageZone = Manager.Get<WorldZone>(index);

            // 맵 정보가 없으면 기본 맵의 정보로 스왑한다.
            if (null == stageZone)
            {
                // An unknown section falls back to zone 0; SelectedZoneIndex still holds the
                // requested index, while the stage filter uses 0.
                index = 0;
                stageZone = Manager.Get<WorldZone>(0);
            }

            m_uiStageZone.DrawStageZone(stageZone.BackgroundPath, GameText.GetText(stageZone.NameStringIndex));

            List<Stage> stageList = Manager.GetTable<Stage>().Elements.Select(
                (pair) => { return (Stage)pair.Value; }).Where(
                (stageData) => { return stageData.Difficult == difficult && stageData.ZoneIndex == index; }).ToList();

            // Starting the road at the first stage makes the first road segment zero length.
            Stage stage = stageList.FirstOrDefault();
            if (stage != null)
            {
                roadStartV.x = stage.PosX;
                roadStartV.y = stage.PosY;
            }

            var logicMainLobby = IManager<LogicManager>.Instance.Get2<LogicMainLobby>();
            logicMainLobby.ShowSceneInfo(stageZone.NameStringIndex, (int)E_ShowSceneInfoTypes.Common);

            // Hiding first keeps the leader model off the map unless the loop draws a NEW stage.
            m_renderState.Hide();

            int prevClearStage = 0;
            bool isLeader = false;
            // Example with stages A and B cleared and C and D not: A and B draw CLEAR, leaving
            // prevClearStage at 1. C at i = 2 gives 2 - 1 = 1, so it is NEW with the leader. D at
            // i = 3 gives 2, so it is locked. With nothing cleared, only i = 0 becomes NEW.
            for (int i = 0; i < stageList.Count; ++i)
            {
                stage = stageList[i];

                // Skipped before roadStartV is updated, so the road runs from the stage before it
                // to the stage after it.
                if (stage.Index == 199999)     // Tuto Node
                    continue;

                roadEndV.x = stage.PosX;
                roadEndV.y = stage.PosY;

                temp.x = stage.PosX;
                temp.y = stage.PosY;

                if (IsClear(stage.Index))
                {
                    m_uiStageZone.DrawStage(E_StageState.CLEAR, stage.Index, GameText.GetText(stage.StringIndex),
                        roadEndV, IsDeathCondition(stage.Index), IsSkillCondition(stage.Index), true);

                    m_uiStageZone.DrawRoad(roadStartV, roadEndV, true);

                    prevClearStage = i;
                }
                else
                {
                    // isLeader limits the NEW state and the leader model to one stage per redraw.
                    if ((i == 0 || i - prevClearStage == 1) && isLeader == false)
                    {
                        m_uiStageZone.DrawStage(E_StageState.NEW, stage.Index, GameText.GetText(stage.StringIndex),
                            roadEndV, false, false, true);

                        m_uiStageZone.DrawRoad(roadStartV, roadEndV, true);

                        Team team = IManager<UserManager>.Instance.Get<Team>();

                        DraderexItem leaderDraderex = team.GetLeader(eTeamUseType.TS_COMMON);
                        m_renderState.ShowDraderex(leaderDraderex.Data.UnitPath, roadEndV);

                        isLeader = true;
                    }
                    else
                    {
                        m_uiStageZone.DrawStage(E_StageState.LOCK_STAGE, stage.Index, GameText.GetText(stage.StringIndex),
                            roadEndV, false, false, true);

                        m_uiStageZone.DrawRoad(roadStartV, roadEndV,true);
                    }
                }

                // This stage's position becomes the start of the next road segment.
                roadStartV = temp;
            }
        }

        private bool IsClear(int index)
        {
            return m_information.ClearMaps.ContainsKey(index);
        }

        /// <summary>
        /// Death and skill marks come from the cleared-map entry and are false for uncleared
        /// stages.
        /// </summary>
        private bool IsDeathCondition(int index)
        {
            if (m_information.ClearMaps.ContainsKey(index))
                return m_information.ClearMaps[index].m_IsDeath;
            return false;
        }

        private bool IsSkillCondition(int index)
        {
            if (m_information.ClearMaps.ContainsKey(index))
                return m_information.ClearMaps[index].m_IsSkill;
            return false;
        }

        /// <summary>
        /// Replaces SelectedWorld on the shared record and shows its name and background;
        /// difficulty and sections are refreshed separately.
        /// </summary>
        private void RedrawWorld(int worldIndex)
        {
            m_cyberworld.SelectedWorld = Manager.Get<World>(worldIndex);

            m_uiCyberworld.SetBackground(
                GameText.GetText(m_cyberworld.SelectedWorld.NameStringIndex),
                m_cyberworld.SelectedWorld.WorldPath);
        }

        /// <summary>
        /// The default -1 advances to the next world index and wraps to 1 when that index is not in
        /// the World table; from world 3 it goes to 4 if present, else to 1. It then resets the
        /// difficulty for the new world and shows its name.
        /// </summary>
        public void SelectWorld(int worldIndex = -1)
        {
            if (worldIndex == -1)
            {
                if (Manager.ContainsKey<World>(m_cyberworld.SelectedWorld.Index + 1))
                    worldIndex = m_cyberworld.SelectedWorld.Index + 1;
                else
                    worldIndex = 1;
            }

            RedrawWorld(worldIndex);
            SettingDefaultDifficultWorld();

            var logicMainLobby = IManager<LogicManager>.Instance.Get2<LogicMainLobby>();
            logicMainLobby.ShowSceneInfo(m_cyberworld.SelectedWorld.NameStringIndex, (int)E_ShowSceneInfoTypes.Common);
        }

        /// <summary>
        /// Finds nMax, the highest difficulty below max_diff that any section of the selected world
        /// unlocks. It keeps the current difficulty when that is set and not above nMax, then
        /// updates the buttons, the label and the sections. Example: with difficulties 0 and 1
        /// unlocked, a selection of 2 drops to 1, 0 stays 0, and an unset -1 takes 1. If nothing is
        /// unlocked, 0 is chosen.
        /// </summary>
        public void SettingDefaultDifficultWorld()
        {
            // 최대치에 가능한 난이도를 세팅해준다.
            int nMax = 0;
            for (int i = 0; i < m_cyberworld.SelectedWorld.WorldSectionIndexList.Length; i++)
            {
                for (int j = 0; j < max_diff; j++)
                {
                    if (DifficultEnableStage(j, m_cyberworld.SelectedWorld.WorldSectionIndexList[i]))
                    {
                        if (nMax <= j)
                            nMax = j;
                    }
                }
            }

            if (m_cyberworld.SelectedDifficult != -1 && m_cyberworld.SelectedDifficult <= nMax)
                nMax = m_cyberworld.SelectedDifficult;

            // The buttons are set before DifficultSelect, and OpenWorldSection runs after it so
            // the sections use the new difficulty.
            SettingDifficultButtonWorld();

            DifficultSelect(nMax);

            OpenWorldSection();
        }

        /// <summary>
        /// Enables difficulty button i when at least one section of the selected world unlocks
        /// difficulty i, stopping at the first such section. A button ends disabled only if no
        /// section unlocks it, and it is left unchanged when the world has no sections.
        /// </summary>
        public void SettingDifficultButtonWorld()
        {
            for (int i = 0; i < m_uiCyberworld.EXT_UIDIfficultButtonList.Length; i++)
            {
                for (int j = 0; j < m_cyberworld.SelectedWorld.WorldSectionIndexList.Length; j++)
                {
                    if (DifficultEnableStage(i, m_cyberworld.SelectedWorld.WorldSectionIndexList[j]))
                    {
                        m_uiCyberworld.EXT_UIDIfficultButtonList[i].isEnabled = true;
                        break;
                    }
                    else
                    {
                        m_uiCyberworld.EXT_UIDIfficultButtonList[i].isEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the world view and adds only the sections that unlock the current
        /// SelectedDifficult, using each WorldSection's image, offsets and text.
        /// </summary>
        public void OpenWorldSection()
        {
            m_uiCyberworld.ClearWorld();
            for (int i = 0; i < m_cyberworld.SelectedWorld.WorldSectionIndexList.Length; i++)
            {
                if (DifficultEnableStage(m_cyberworld.SelectedDifficult, m_cyberworld.SelectedWorld.WorldSectionIndexList[i]))
                {
                    WorldSection sectionData = Manager.Get<WorldSection>(m_cyberworld.SelectedWorld.WorldSectionIndexList[i]);
                    m_uiCyberworld.AddSection(
                            m_cyberworld.SelectedWorld.WorldSectionIndexList[i],
                            sectionData.ImagePath, sectionData.WorldOffset, sectionData.ButtonOffset,
                            true, sectionData.StrIndex, sectionData.StrPosition);
                }
            }
        }

        private bool IsClearStage(int index)
        {
            return m_information.ClearMaps.ContainsKey(index);
        }

        /// <summary>
        /// clear한 스테이지 중 해당 난이도에 도달할 수 있는 스테이지가 1개 이상일 경우 true.
        /// 선행 스테이지를 치운 상태이고,
        /// 해당 섹션에 스테이지가 있고
        /// 해당 섹션의 난이도가 해당 난이도 여야 한다.
        /// </summary>
        public bool DifficultEnableStage(int difficult, int section)
        {
            // Scans the whole Stage table on every call and counts a stage only when its ReqStage
            // is a key in ClearMaps; the callers run this inside nested loops over sections and
            // difficulties.
            var findStages = Manager.GetTable<Stage>().Elements.Where(
                (findStage) => {
                    return IsClearStage(((Stage)findStage.Value).ReqStage) &&
                    ((Stage)findStage.Value).ZoneIndex == section &&
                    ((Stage)findStage.Value).Difficult == difficult;
                }).ToArray();

            if (findStages.Length > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Works like the world version but for CurrentSectionIndex only. It enables each button by
        /// its own index and counts up to the number of buttons rather than max_diff. A selection
        /// at or below nMax is kept and a higher one drops to nMax. Afterwards the tutorial zone
        /// step runs when TutorialStep equals TUTORIAL_DRADEREX_SET_TEAM.
        /// </summary>
        public void SettingDefaultDifficultStage()
        {
            // 최대치에 가능한 난이도를 세팅해준다.
            int nMax = 0;
            for (int i = 0; i < m_uiCyberworld.EXT_UIDIfficultButtonList.Length; i++)
            {
                if (DifficultEnableStage(i, CurrentSectionIndex))
                {
                    if(nMax < i)
                        nMax = i;

                    m_uiCyberworld.EXT_UIDIfficultButtonList[i].isEnabled = true;
                }
                else
                {
                    m_uiCyberworld.EXT_UIDIfficultButtonList[i].isEnabled = false;
                }
            }

            if (m_cyberworld.SelectedDifficult <= nMax)
                DifficultSelect(m_cyberworld.SelectedDifficult);
            else
                DifficultSelect(nMax);


            if (m_information.TutorialStep == Const_Tutorial.TUTORIAL_STEP.TUTORIAL_DRADEREX_SET_TEAM)
            {
                TutorialFunctions.TutorialZone();
            }
        }

        /// <summary>
        /// index must be a valid position in the label list. The chosen label's text is copied to
        /// the shown label and the dropdown closes, with no redraw; DifficultRedraw handles that.
        /// </summary>
        public void DifficultSelect(int index)
        {
            m_cyberworld.SelectedDifficult = index;
            m_uiCyberworld.EXT_UIDIfficultLabel.text = m_uiCyberworld.EXT_UIDIfficultLabelList[index].text;

            ToggleDifficultClose();
        }

        /// <summary>
        /// Redraws whichever view the world UI reports as active, so a changed difficulty reaches
        /// either the sections or the stages.
        /// </summary>
        public void DifficultRedraw()
        {
            if(m_uiCyberworld.IsWorld() == true)
                OpenWorldSection();
            else
                RedrawStageZone();
        }

        public void ToggleDifficultOpen()
        {
            m_uiCyberworld.EXT_DifficultButtonRoot.SetActive(true);
        }

        public void ToggleDifficultClose()
        {
            m_uiCyberworld.EXT_DifficultButtonRoot.SetActive(false);
        }

        /// <summary>
        /// Prepares the shared instance before pushing it: zone type, section and difficulty are
        /// stored first so OnBegin and InitWorld read them.
        /// </summary>
        public static void PushCyberWorld(ZoneType zonetype, int difficult, int zoneindex)
        {
            LogicCyberworld cyberworld = IManager<LogicManager>.Instance.Get2<LogicCyberworld>();
            cyberworld.CurrentZoneType = zonetype;
            cyberworld.CurrentSectionIndex = zoneindex;
            Cyberworld userCyberWorld = IManager<UserManager>.Instance.GetCyberworld();
            userCyberWorld.SelectedDifficult = difficult;
            IManager<LogicManager>.Instance.PushGameLogic<LogicCyberworld>(cyberworld, true);
        }

        /// <summary>
        /// Leaves CurrentSectionIndex and SelectedDifficult at their existing values.
        /// </summary>
        public static void PushCyberWorld(ZoneType zonetype)
        {
            LogicCyberworld cyberworld = IManager<LogicManager>.Instance.Get2<LogicCyberworld>();
            cyberworld.CurrentZoneType = zonetype;
            IManager<LogicManager>.Instance.PushGameLogic<LogicCyberworld>(cyberworld, true);
        }

        /// <summary>
        /// Drawing states passed to GUIStageZone.DrawStage; this class uses NEW, CLEAR and
        /// LOCK_STAGE.
        /// </summary>
        public enum E_StageState
        {
            NONE,
            NEW,
            CLEAR,
            BOSS,
            BOSS_CLEAR,
            LOCK_STAGE,
        }
    }
}
