/*
 * Drives the compose screen. It resets the detail panel to the current Draderex's stats, tracks
 * which sort tab is active, and holds the list of IDs chosen for composing along with a fixed
 * table of five material check slots. Show runs the reset first, then picks the tab from saved
 * data or forces the data tab while the tutorial is unfinished, and finally empties the compose
 * list. Other code adds and removes IDs through the list methods and reads the slot flags by
 * position or by string key.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Game.User;
using TORROVEL;

namespace Game.Lobby
{
    /// <summary>
    /// Pairs a checked flag with a string key for one material slot; a default value holds false
    /// and a null key until set.
    /// </summary>
    public struct ArrayCheck
    {
        public Boolean m_isCheck;
        public String m_strIndex;

        public ArrayCheck(Boolean isCheck, String strIndex)
        {
            m_isCheck = isCheck;
            m_strIndex = strIndex;
        }
    }

    public class GUICompose : GameGUIIElement
    {
        [Serializable]
        public class AnimationBind
        {
            public SkeletonAnimation animation = null;
            public string path = string.Empty;
            public string name = string.Empty;
        }

        public GameObject EXT_UICompose;
        public GameObject[] EXT_MatGameObject_Array;
        public UIGrid EXT_UICompose_Grid;

        public UILabel[] EXT_InfoFrame_Array;
        public UILabel[] EXT_InfoArrow_Array;

        public UILabel EXT_Info_CurrentLevel;
        public UILabel EXT_Info_NextLevel;
        public UILabel EXT_Info_Arrow;
        public UILabel EXT_Info_Status;
        public UISprite[] EXT_Gauge_Array;
        public UILabel EXT_ComposeMoney;
        public UILabel EXT_Gauge_Label;
        public UILabel EXT_GaugePercent_Label;
        public UI2DSprite[] EXT_Mat_Array;

        public UILabel EXT_Name;
        public UI2DSprite EXT_info_Icon;

        public UnityEngine.GameObject[] EXT_ActBtnSelect;
        public UnityEngine.GameObject[] EXT_DisBtnSelect;

        public UIButton EXT_ComposeBtn;
        public AnimationBind EXT_Animations;
        /// <summary>
        /// Its numeric value equals the 1-based tab number passed to ShowBtnView.
        /// </summary>
        public E_Btn_ComposeState BtnState = E_Btn_ComposeState.COMPOSEBTN_STATE_DRADEREX;

        private List<int> m_ComDraderexList = new List<int>();        // 현재 합성에 들어가는 디지몬들의 리스트
        /// <summary>
        /// Five slots indexed by material position; UIParamReSet sets each visited slot to false
        /// with key "0".
        /// </summary>
        private ArrayCheck[] MatArrayCheck = new ArrayCheck[5];

        public void ShowBtnView(int tabIndex)
        {

            // Tabs are 1-based: tabIndex 2 activates element 1 and gives every other tab the
            // disabled look; 0 or a number past the array leaves every tab disabled.
            for (int i = 0; i < EXT_ActBtnSelect.Length; i++)
            {
                if (tabIndex == (i + 1))
                {
                    EXT_ActBtnSelect[i].SetActive(true);
                    EXT_DisBtnSelect[i].SetActive(false);
                }
                else
                {
                    EXT_ActBtnSelect[i].SetActive(false);
                    EXT_DisBtnSelect[i].SetActive(true);
                }
            }

            BtnState = (E_Btn_ComposeState)tabIndex;
        }

        public List<int> ComposeList()
        {
            return m_ComDraderexList;
        }

        public void SetComposeList(int nParam)
        {
            m_ComDraderexList.Add(nParam);
        }

        public void ClearComposeList()
        {
            m_ComDraderexList.Clear();
        }

        public void RemoveComposeList(int nParam)
        {
            // Only the first matching ID is removed, so a list of 5, 7, 5 becomes 7, 5 after
            // removing 5; a missing ID leaves the list unchanged.
            for(int i = 0; i<m_ComDraderexList.Count; i++)
            {
                int lNParam = m_ComDraderexList[i];

                if (lNParam == nParam)
                {
                    m_ComDraderexList.Remove(lNParam);
                    break;
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////

        public bool GetArrayCheck(int nIndex)
        {
            // Reads a slot by position; nIndex must be 0 to 4.
            return MatArrayCheck[nIndex].m_isCheck;
        }

        public bool GetArrayCheckByIndex(string strIndex)
        {
            // The linear search returns the flag of the first slot whose key matches, or false
            // when no slot has that key.
            for(int i = 0; i<MatArrayCheck.Length; i++)
            {
                if (MatArrayCheck[i].m_strIndex == strIndex)
                {
                    return MatArrayCheck[i].m_isCheck;
                }
            }

            return false;
        }

        public void SetArrayCheck(int nIndex, bool bCheck, String strIndex)
        {
            // Writes both fields through the array element, so the stored struct itself changes
            // rather than a copy.
            MatArrayCheck[nIndex].m_isCheck = bCheck;
            MatArrayCheck[nIndex].m_strIndex = strIndex;
        }

        public void SetPacketResult()
        {
        }

        ////////////////////////////////////////////////////////////////////////

        private void UIParamReSet()
        {
            // 선택한 디지몬의 정보 파랏 노랏 보이지 않게
            User.Inventory inventory = IManager<UserManager>.Instance.Get<User.Inventory>();
            // Each lookup returns early when its result is missing, leaving the panel as it was.
            if (inventory == null)
            {
                return;
            }

            DraderexItem draderexItem = inventory.GetItem(Share.E_Type.DRADEREX, inventory.GetCurrentDraderexID()) as DraderexItem;
            if (draderexItem == null)
            {
                return;
            }

            Table.UnitLevel info = Table.Manager.Get<Table.UnitLevel>(draderexItem.Data.LevelGroup, draderexItem.Level);
            if (info == null)
            {
                return;
            }

            EXT_Info_CurrentLevel.text = draderexItem.Level.ToString(); 
            EXT_Info_CurrentLevel.gameObject.SetActive(true);
            EXT_Info_Arrow.gameObject.SetActive(false);
            EXT_Info_NextLevel.gameObject.SetActive(false);
            EXT_Name.text = GameText.GetText(draderexItem.Data.NameStringIndex);
            EXT_Name.gameObject.SetActive(true);

            foreach (UILabel lblInfoarray in EXT_InfoArrow_Array)
            {
                lblInfoarray.gameObject.SetActive(false);
            }


            EXT_Gauge_Label.text = draderexItem.Level.ToString(); 
            EXT_Gauge_Label.gameObject.SetActive(true);
            foreach (UISprite sprGauge in EXT_Gauge_Array)
            {
                sprGauge.gameObject.SetActive(false);
            }
            // Progress is Experience over the level's NextEXP; for example, 30 of 120 gives fill
            // 0.25 and label 25%, and the int cast truncates, so 0.999 shows 99%.
            float nextExp = (float)draderexItem.Experience / (float)info.NextEXP;
            int nextPercent = (int)(nextExp * 100);
            EXT_Gauge_Array[2].fillAmount = nextExp;
            EXT_Gauge_Array[2].gameObject.SetActive(true);
            EXT_GaugePercent_Label.text = nextPercent.ToString() + "%";
            EXT_GaugePercent_Label.gameObject.SetActive(true);

            // The even slots show attack, defense, turn speed and HP; the odd slot after each is
            // hidden.
            EXT_InfoFrame_Array[0].text = draderexItem.Attack.ToString();
            EXT_InfoFrame_Array[0].gameObject.SetActive(true);
            EXT_InfoFrame_Array[1].gameObject.SetActive(false);
            EXT_InfoFrame_Array[2].text = draderexItem.Defense.ToString();
            EXT_InfoFrame_Array[2].gameObject.SetActive(true);
            EXT_InfoFrame_Array[3].gameObject.SetActive(false);
            EXT_InfoFrame_Array[4].text = draderexItem.TurnSpeed.ToString();
            EXT_InfoFrame_Array[4].gameObject.SetActive(true);
            EXT_InfoFrame_Array[5].gameObject.SetActive(false);
            EXT_InfoFrame_Array[6].text = draderexItem.HP.ToString();
            EXT_InfoFrame_Array[6].gameObject.SetActive(true);
            EXT_InfoFrame_Array[7].gameObject.SetActive(false);

            string strIconName = draderexItem.Data.FaceName;
            EXT_info_Icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(strIconName);

            EXT_ComposeMoney.text = "0";

            // Clears every visited material check, so no material is marked selected after the
            // reset.
            for (int i = 0; i < EXT_Mat_Array.Length; i++)
            {
                MatArrayCheck[i].m_isCheck = false;
                MatArrayCheck[i].m_strIndex = "0";
            }
        }

        public override void Show()
        {
            UIParamReSet();

            // A saved value of 0 or less keeps the current BtnState instead of overriding it.
            int nBtnState = SaveData.Instance.GetInt("ComposeSortBtn", 0);
            if( nBtnState > 0 )
            {
                BtnState = (E_Btn_ComposeState)nBtnState;
            }

            Information info = IManager<UserManager>.Instance.Get<Information>();
            // Until the tutorial ends, the data tab is forced regardless of the saved choice.
            if (info.TutorialStep != Share.Const_Tutorial.TUTORIAL_STEP.TUTORIAL_END)
            {
                BtnState = E_Btn_ComposeState.COMPOSEBTN_STATE_DATA;
            }

            ShowBtnView((int)BtnState);
            // The list is emptied after the view is set, so each opening starts with no IDs
            // chosen.
            m_ComDraderexList.Clear();
        }

        public override void Hide()
        {
        }

        public override void OnBegin()
        {
        }

        public override void OnUpdate()
        {
            
        }

        public void RefreshList()
        {
            GUIComposeGrid grid = EXT_UICompose_Grid.GetComponent<GUIComposeGrid>();
            // Delegates refreshing to the GUIComposeGrid component on the grid object.
            grid.RefreshList();
        }

        public override void OnEnd()
        {
        }
    }
}
