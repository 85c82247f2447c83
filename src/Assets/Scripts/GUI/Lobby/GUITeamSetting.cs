/*
 * Drives the lobby team-setting panel: five character slots and their setting buttons, four
 * formation layouts, up to seven team tabs, and the leader-skill and formation stat readouts.
 * OnBegin must run first, because it calls CreateSlot to find the setting buttons in the scene and
 * cache each slot's DraderexBatch component, and then fills the table that maps formation indices
 * to positions. Show runs only when the panel goes from hidden to visible. It recomputes team
 * state from the user's rank, refreshes the slots through the TeamSetting logic and reselects the
 * saved tab. Values shown come from the user managers (BatchList, Team, ArtifactList) and from the
 * static TeamBatch, Formation and Artifact tables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game.User;
using Game.Table;
using Game.SceneUtility;
using Game.GUI;
using Money;
using Meta;
using Manager = Game.Table.Manager;
using Team = Game.User.Team;

namespace Game.Lobby
{
    public class GUITeamSetting : GameGUIIElement
    {
        public GUITeamFormation EXT_GUITeamFormation = null;

        /// <summary>
        /// The five team slots. Index 0-4 here matches m_itemInfo and EXT_CharacterSettingButton,
        /// and every slot object must already carry IntIndex and DraderexBatch components for
        /// CreateSlot.
        /// </summary>
        public UnityEngine.GameObject[] EXT_TeamSlot = new UnityEngine.GameObject[5];
        /// <summary>
        /// Filled at runtime by CreateSlot from scene objects found by name. An entry left null
        /// makes every later loop over this array throw.
        /// </summary>
        public UnityEngine.GameObject[] EXT_CharacterSettingButton = new UnityEngine.GameObject[5];

        public UnityEngine.GameObject EXT_FormationList;

        /// <summary>
        /// Four layouts of five local positions each. OnBegin maps them to formation indices 0 to
        /// 3.
        /// </summary>
        public Vector3[] EXT_FormationPosition_1 = new Vector3[5];
        public Vector3[] EXT_FormationPosition_2 = new Vector3[5];
        public Vector3[] EXT_FormationPosition_3 = new Vector3[5];
        public Vector3[] EXT_FormationPosition_4 = new Vector3[5];

        /// <summary>
        /// These three arrays run parallel by tab index: the selected marker, the lock overlay and
        /// the tab button.
        /// </summary>
        public UnityEngine.GameObject[] EXT_TeamTabSelect = new UnityEngine.GameObject[7];
        public UnityEngine.GameObject[] EXT_TeamTabLock = new UnityEngine.GameObject[7];
        public UnityEngine.GameObject[] EXT_TeamTabBtns = new UnityEngine.GameObject[7];

        public UnityEngine.GameObject EXT_FormationHeadText = null;

        public UI2DSprite EXT_FormationIcon = null;
        public UILabel EXT_FormationLevel = null;
        public UILabel EXT_TeamNo = null;
        public UILabel EXT_FormationName = null;

        public UI2DSprite EXT_SkillIcon = null;
        public UILabel EXT_SkillInfoName = null;
        public UILabel EXT_SkillInfoText = null;

        public UILabel EXT_FormationValueText1 = null;
        public UILabel EXT_FormationValueText2 = null;

        public UIButton EXT_PrevButton;
        public UIButton EXT_NextButton;

        /// <summary>
        /// Maps formation index to slot positions. It is filled once in OnBegin, and
        /// SetTeamFormation throws KeyNotFoundException for any index other than 0 to 3.
        /// </summary>
        private Dictionary<int, Vector3[]> m_formation = new Dictionary<int, Vector3[]>();

        /// <summary>
        /// Holds one DraderexBatch per slot, cached by CreateSlot. It stays null until then, so the
        /// slot setters fail if they are called before OnBegin.
        /// </summary>
        private DraderexBatch[] m_itemInfo = null;

        public UILabel EXT_RearLineAttValue;
        public UILabel EXT_RearLineDefValue;
        public UILabel EXT_FrontLineAttValue;
        public UILabel EXT_FrontLineDefValue;

        //진형 별 버프량
        public UILabel[] EXT_BuffText;

        //진형 비용 라벨
        public UILabel m_costLabel;

        //진형 이미지 매터리얼
        public UITexture[] EXT_FormationImg;

        /// <summary>
        /// Looks up the user's BatchInfo for the formation to get its level, then reads the
        /// Formation table row keyed by the TeamBatch index and that level.
        /// </summary>
        public void SetFormationInfo(int nFormation)
        {
            BatchList BL = IManager<UserManager>.Instance.Get<BatchList>();
            Team t = IManager<UserManager>.Instance.Get<Team>();

            TeamSetting LT = IManager<LogicManager>.Instance.Get<TeamSetting>();
            eTeamUseType useType = LT.GetCurTeamUseType();

            int a = 0;

            BatchInfo TeamInfo = BL.GetFormationByType(nFormation);
            a = TeamInfo.FormationLevel;

            Game.Table.TeamBatch TeamBatch = Game.Table.Manager.Get<TeamBatch>
            (nFormation);

            Game.Table.Formation TeamFormationInfo = Manager.Get<Formation>
                                       (TeamBatch.Index, a);

            // Table values are in hundredths of a percent. For example, FrontATK 1250 becomes
            // 12.5, which is shown as "12.5%".
            EXT_FrontLineAttValue.text = (TeamFormationInfo.FrontATK / 100f).ToString() + "%";
            EXT_FrontLineDefValue.text = (TeamFormationInfo.FrontDEF / 100f).ToString() + "%";
            EXT_RearLineAttValue.text = (TeamFormationInfo.RearATK / 100f).ToString() + "%";
            EXT_RearLineDefValue.text = (TeamFormationInfo.RearDEF / 100f).ToString() + "%";
        }

        /// <summary>
        /// The slot must be 0 to 4, and CreateSlot must already have filled m_itemInfo.
        /// </summary>
        public void SetDraderexSlot(eTeamUseType t, int slot, long ID, int draderexIndex, int cost, bool isLeader, string skillString)
        {
            m_itemInfo[slot].SetDraderexInfo(ID, draderexIndex, cost, isLeader, t, skillString);
        }

        public void SetDraderexSlotFormation(eTeamUseType t, int slot, long ID, int draderexIndex, int cost, bool isLeader, string skillString, int nFormation)
        {
            m_itemInfo[slot].SetDraderexInfoFormation(ID, draderexIndex, cost, isLeader, t, skillString, nFormation);
        }

        public override void Show()
        {
            // Returns early when the panel is already active, so the refresh below runs only on
            // the change from hidden to shown.
            if (base.gameObject.activeSelf == true)
            {
                return;
            }

            base.gameObject.SetActive(true);
            // The formation list and its header always start closed when the panel opens.
            EXT_FormationList.SetActive(false);
            EXT_FormationHeadText.SetActive(false);
            SetActiveCharacterContentsButton(true);

            var TL = IManager<LogicManager>.Instance.Get<TeamSetting>();
            var team = TL.GetCurTeamUseType();

            // 단계가 영향을 미치니 UpdateState를 해준다!
            var information = IManager<UserManager>.Instance.Get<Information>();
            // The state is updated for the current use type before UpdateTeamSlot, so the slots
            // are built from the updated state.
            var t = IManager<UserManager>.Instance.Get<Team>();
            t.UpdateTeamState(team, information.Rank);

            TL.UpdateTeamSlot(team);

            // The tab selected last time for this use type is restored.
            int teamIdx = TeamSetting.GetSavedTeamUseData(team).SelectTeamIndex;
            TL.SelectTabByTeamIndex(team, teamIdx);
        }

        public override void Hide()
        {
            base.gameObject.SetActive(false);
            SetActiveCharacterContentsButton(false);
        }

        protected override void ShowOption()
        {
            // Refreshes the inventory logic whenever the panel's options are shown.
            var i = IManager<LogicManager>.Instance.Get<Inventory>();
            i.InventoryUpdate();
        }

        public void ShowFormationList()
        {
            // Runs even when the list is already open, so a repeat call still refreshes the
            // contents and only skips activating the list again.
            EXT_GUITeamFormation.UpdateFormatinInfo();

            if (EXT_FormationList.activeSelf == true)
            {
                return;
            }

            EXT_FormationList.SetActive(true);
            EXT_FormationHeadText.SetActive(true);
        }

        /// <summary>
        /// Does nothing when the list is already hidden.
        /// </summary>
        public void HideFormationList()
        {
            if (EXT_FormationList.activeSelf == false)
            {
                return;
            }

            EXT_FormationList.SetActive(false);
            EXT_FormationHeadText.SetActive(false);
        }

        public void CreateSlot()
        {
            EXT_GUITeamFormation.Create();
            HideFormationList();

            m_itemInfo = new DraderexBatch[5];
            // FindObjectsOfType returns only active objects, so the setting buttons must be active
            // when this runs.
            GUICharacterEventButton[] allObjects = UnityEngine.Object.FindObjectsOfType<GUICharacterEventButton>();
            // Maps the scene names of the buttons to slot indices. Objects with other names are
            // ignored, and if two objects share a listed name, the one found last wins.
            Dictionary<string, int> map = new Dictionary<string, int> { { "1120_CharacterSettingButton", 0 }, { "1120_CharacterSettingButton 1", 1 }, { "1120_CharacterSettingButton 2", 2 }, { "1120_CharacterSettingButton 3", 3 }, { "1120_CharacterSettingButton 4", 4 } };
            foreach (GUICharacterEventButton o in allObjects)
            {
                string name = o.gameObject.name;
                int nIndex;
                if(name != null)
                {

                    if (map.TryGetValue(name, out nIndex))
                    {
                        // Every case stores the object at the index given by the map.
                        switch (nIndex)
                        {
                            case 0:
                                EXT_CharacterSettingButton[0] = o.gameObject;
                                break;
                            case 1:
                                EXT_CharacterSettingButton[1] = o.gameObject;
                                break;
                            case 2:
                                EXT_CharacterSettingButton[2] = o.gameObject;
                                break;
                            case 3:
                                EXT_CharacterSettingButton[3] = o.gameObject;
                                break;
                            case 4:
                                EXT_CharacterSettingButton[4] = o.gameObject;
                                break;
                        }
                    }
                }


            }
            // Each call adds a new IntIndex to the button, while the slot's existing IntIndex is
            // reused. Any button not found above is still null here and throws.
            for (int n = 0; n < 5; n++)
            {
                EXT_TeamSlot[n].GetComponent<IntIndex>().Index = n;
                EXT_CharacterSettingButton[n].AddComponent<IntIndex>().Index = n;
                m_itemInfo[n] = EXT_TeamSlot[n].GetComponent<DraderexBatch>();
            }

            // Each image's texture is cleared and entries 0 to 3 get one formation material each.
            // Any entry past index 3 keeps its current material.
            for (int n = 0; n < EXT_FormationImg.Length; n++)
            {
                EXT_FormationImg[n].mainTexture = null;
                int i = n;
                switch (i)
                {
                    case 0:
                        EXT_FormationImg[n].material = IconResource.CreateIconMaterial("Data/GUI/Icon/Common/formation1.mat");
                        break;
                    case 1:
                        EXT_FormationImg[n].material = IconResource.CreateIconMaterial("Data/GUI/Icon/Common/formation2.mat");
                        break;
                    case 2:
                        EXT_FormationImg[n].material = IconResource.CreateIconMaterial("Data/GUI/Icon/Common/formation3.mat");
                        break;
                    case 3:
                        EXT_FormationImg[n].material = IconResource.CreateIconMaterial("Data/GUI/Icon/Common/formation4.mat");
                        break;
                }
            }
        }

        /// <summary>
        /// Moves each slot and its setting button to the layout for this formation and sets the
        /// slot's artifact icon. The slot keeps z from the layout, while SetCharacterSettingButton
        /// forces the button's z to 0.
        /// </summary>
        public void SetTeamFormation(int formationIndex)
        {
            Vector3[] positionArray = m_formation[formationIndex];
            BatchList BL = IManager<UserManager>.Instance.Get<BatchList>();
            BatchInfo TeamInfofo = BL.GetFormationByType(formationIndex);

            ArtifactList AL = IManager<UserManager>.Instance.Get<ArtifactList>();

            for (int i = 0; i < positionArray.Length; i++)
            {
                EXT_TeamSlot[i].transform.localPosition = new Vector3(positionArray[i].x, positionArray[i].y, positionArray[i].z);
                SetCharacterSettingButton(i, positionArray[i].x, positionArray[i].y);

                // The artifact is looked up by the formation's batch index and the slot. If the
                // user has no artifact there, or the table has no row for it, the slot gets an
                // empty icon path.
                ArtifactInfo artifactInfo = AL.GetArtifact(TeamInfofo.BatchIndex, i);
                if (artifactInfo == null)
                {
                    m_itemInfo[i].SetArtifactInfo(string.Empty);
                }
                else
                {
                    Artifact artifact = Game.Table.Manager.Get<Artifact>(artifactInfo.ArtifactID);
                    m_itemInfo[i].SetArtifactInfo(artifact != null ? artifact.IconRes : string.Empty);
                }
            }
        }

        #region Lobby Team Setting

        /// <summary>
        /// Refreshes the formation list before selecting, so the selection applies to the current
        /// entries.
        /// </summary>
        public void UpdateFormationList(int index)
        {
            EXT_GUITeamFormation.UpdateFormatinInfo();
            EXT_GUITeamFormation.SelectFormation(index);
        }

        public void SetActiveLeaderMark(int index, bool isActive)
        {
            EXT_CharacterSettingButton[index].GetComponent<GUICharacterEventButton>().SetActiveLeaderMark(isActive);
        }

        /// <summary>
        /// Clears the leader mark on all buttons. Every entry must be non-null and carry
        /// GUICharacterEventButton.
        /// </summary>
        public void AllHideLeaderMark()
        {
            for (int i = 0; i < EXT_CharacterSettingButton.Length; i++)
            {
                GUICharacterEventButton button = EXT_CharacterSettingButton[i].GetComponent<GUICharacterEventButton>();
                button.SetActiveLeaderMark(false);
            }
        }

        /// <summary>
        /// z is always 0, whatever the layout position gives.
        /// </summary>
        public void SetCharacterSettingButton(int index, float xPos, float yPos)
        {
            EXT_CharacterSettingButton[index].transform.localPosition = new Vector3(xPos, yPos, 0.0f);
        }

        public void SetActiveLeaderSelectButton(int index, bool isActive)
        {
            EXT_CharacterSettingButton[index].GetComponent<GUICharacterEventButton>().SetActiveLeaderSelectButton(isActive);
        }

        public void SetActivePositionSelectButton(int index, bool isActive)
        {
            EXT_CharacterSettingButton[index].GetComponent<GUICharacterEventButton>().SetActivePositionSelectButton(isActive);
        }

        public void SetActivePositionChangetButton(int index, bool isActive)
        {
            EXT_CharacterSettingButton[index].GetComponent<GUICharacterEventButton>().SetActivePositionChangeButton(isActive);
        }

        public void SetActivePositionSwapButton(int index, bool isActive)
        {
            EXT_CharacterSettingButton[index].GetComponent<GUICharacterEventButton>().SetActivePositionSwapButton(isActive);
        }

        public void SetActiveRemoveButton(int index, bool isActive)
        {
            EXT_CharacterSettingButton[index].GetComponent<GUICharacterEventButton>().SetActiveRemoveButton(isActive);
        }

        public void SetTeamNoText(int stringIndex)
        {
            EXT_TeamNo.text = GameText.GetText(stringIndex);
        }

        public void SetFormationName(int stringIndex)
        {
            EXT_FormationName.text = GameText.GetText(stringIndex);
        }

      

        /// <summary>
        /// The lock overlay is shown exactly when the tab is disabled.
        /// </summary>
        public void EnableTeamTabButton(int index, bool isEnable)
        {
            EXT_TeamTabLock[index].SetActive(isEnable ? false : true);
        }

        /// <summary>
        /// All selection markers are cleared first, so at most one tab ends up highlighted.
        /// </summary>
        public void StartTeamTabButton(eTeamUseType UseType, int index)
        {
            ResetTeamTabButton();

            if (UseType == eTeamUseType.TS_INFINITY)
            {
                //무한대전은 팀이 1개이므로
                //탭 버튼을 모두 숨기셈
                this.ShowAllTeamTabBtns(false);

                // Infinity mode always shows tab 0 and ignores index.
                EXT_TeamTabSelect[0].SetActive(true);
                EXT_TeamTabBtns[0].gameObject.SetActive(true);
            }
            else
            {
                this.ShowAllTeamTabBtns(true);
                // Other modes show every tab and mark the given index, which must be within the
                // tab arrays.
                EXT_TeamTabSelect[index].SetActive(true);
            }
        }

        //탭 버튼을 모두 원하는 상태(보이거나, 숨김)로 변경
        private void ShowAllTeamTabBtns(bool bShow)
        {
            for (int ii = 0; ii < EXT_TeamTabBtns.Length; ++ii)
            {
                EXT_TeamTabBtns[ii].gameObject.SetActive(bShow);
            }
        }

        public void ResetTeamTabButton()
        {
            for (int i = 0; i < EXT_TeamTabSelect.Length; i++)
            {
                EXT_TeamTabSelect[i].SetActive(false);
            }
        }

        /// <summary>
        /// A null skill shows no name, the fixed text 204 and no icon. Otherwise the icon, the name
        /// and the passive description come from the skill.
        /// </summary>
        public void SettingLeaderSkill(LeaderSkill leaderSkill)
        {
            if (leaderSkill == null)
            {
                EXT_SkillInfoName.text = string.Empty;
                EXT_SkillInfoText.text = GameText.GetText(204);             // 선장 캐릭터 지정 스킬이 없습니다
                EXT_SkillIcon.sprite2D = null;
            }
            else
            {
                EXT_SkillIcon.sprite2D = IconResource.CreateIconSprite(leaderSkill.LeaderSkillIconPath);
                EXT_SkillInfoName.text = GameText.GetText(leaderSkill.NameStringIndex);
                EXT_SkillInfoText.text = DraderexItem.GetPassiveSkillString(leaderSkill);         // 패시브 설명
            }
        }

        /// <summary>
        /// The icon comes from the TeamBatch table row for this index, and the level is shown as a
        /// plain number.
        /// </summary>
        public void SettingTeamFormationIconLevel(int index, int level)
        {
            var teamBatch = Manager.Get<Game.Table.TeamBatch>(index);
            EXT_FormationIcon.sprite2D = IconResource.CreateIconSprite(teamBatch.IconPath);
            EXT_FormationLevel.text = level.ToString();
        }

        public void SettingTeamInformationText(string formationValueText1, string formationValueText2)
        {
            EXT_FormationValueText1.text = formationValueText1;
            EXT_FormationValueText2.text = formationValueText2;
        }

        #endregion

        public override void OnBegin()
        {
            // CreateSlot must run before the formation table is filled, and both must finish
            // before SetTeamFormation is used.
            CreateSlot();

            // Dictionary.Add throws on a duplicate key, so OnBegin can run only once per instance.
            m_formation.Add(0, EXT_FormationPosition_1);
            m_formation.Add(1, EXT_FormationPosition_2);
            m_formation.Add(2, EXT_FormationPosition_3);
            m_formation.Add(3, EXT_FormationPosition_4);

            for (int i = 0; i < EXT_TeamTabSelect.Length; ++i)
            {
                // The tab index is put on the parent of each selection marker.
                var IntIdx = EXT_TeamTabSelect[i].transform.parent.gameObject.AddComponent<IntIndex>();
                IntIdx.Index = i;
            }
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }

        /// <summary>
        /// Show and Hide use this to toggle all five setting buttons together with the panel.
        /// </summary>
        private void SetActiveCharacterContentsButton(bool isActive)
        {
            for (int i = 0; i < EXT_CharacterSettingButton.Length; i++)
            {
                EXT_CharacterSettingButton[i].SetActive(isActive);
            }
        }
    }
}
