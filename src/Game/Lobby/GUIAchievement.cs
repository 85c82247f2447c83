/*
 * Shows achievement entries in a recycling scroll view and manages the tab buttons and Exc markers
 * around it. Awake builds a fixed pool of item objects, AchListUpdate hands over the data list and
 * resets the scroll view's item count, and InitObject binds each pooled object to the entry at its
 * data position. Showtab records the selected main and sub tab, recolors the main buttons and
 * shows only the sub-button set of that main tab, and refreshExc relies on that stored main tab to
 * pick which marker to light.
 */
using Game.User;
using Game.Table;
using Game.OpCode;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game.Lobby
{
    public class GUIAchievement : InfiniteScrollViewMono<GUIAchievementItem>
    {
        public const int ITEM_POOL = 0;
        /// <summary>
        /// Number of item objects created once in InitCreate and bound to data later by InitObject.
        /// </summary>
        private const int MAX_COUNT = 6;

        public GameObject EXT_AchivementItemPrefab;

        public UIGrid EXT_ItemGrid;
        public UIScrollView EXT_ScrollView;

        public GameObject[] EXT_ActTabSelect;
        public GameObject[] EXT_DisTabSelect;

        public GameObject[] EXT_MainBtn;

        public GameObject[] EXT_ActTermTabSelect;
        public GameObject[] EXT_DisTermTabSelect;

        public GameObject[] EXT_SubButtons;
        public GameObject[] EXT_TermSubButtons;
        public GameObject EXT_StepSubButton;

        public GameObject[] EXT_SubExc;
        public GameObject[] EXT_TermSubExc;
        public GameObject EXT_StepSubExc;

        public GameObject[] EXT_MainExc;

        public GameObject[] EXT_DisableBtn;
        public GameObject[] EXT_ActiveBtn;

        /// <summary>
        /// Gray of 168/255 (about 0.66) per channel, applied to the labels of unselected main
        /// buttons.
        /// </summary>
        private Color DisableColor = new Color(168f / 255f, 168f / 255f, 168f / 255f);
        private const string Disable_Label_Name = "Label";
        public E_AchMain_Tab AchTab_MainState;
        public E_AchSub_Tab AchTab_SubState;
        public E_AchTermSub_Tab AchTab_TermSubState;

        private List<AchievementData> m_AchList = new List<AchievementData>();

        List<GameObject> m_objectList = new List<GameObject>();

        public void Awake()
        {
            AwakeInfinite();
            InitCreate();
        }

        /// <summary>
        /// Each copy is parented to the grid with unit scale and zero local position so the grid
        /// can lay it out; the list only keeps references.
        /// </summary>
        private void InitCreate()
        {
            for (int i = 0; i < MAX_COUNT; ++i)
            {
                GameObject obj = Instantiate(EXT_AchivementItemPrefab) as GameObject;
                obj.transform.parent = EXT_ItemGrid.transform;
                obj.transform.localScale = Vector2.one;
                obj.transform.localPosition = Vector2.zero;

                m_objectList.Add(obj);
            }
        }

        /// <summary>
        /// Returns null, leaving the object unbound, when the base class gives no item or the
        /// position is past the end of m_AchList, e.g. datapos 5 with 5 entries.
        /// </summary>
        protected override GUIAchievementItem InitObject(GameObject obj, int datapos)
        {
            GUIAchievementItem itemInfo = base.InitObject(obj, datapos);
            if (itemInfo == null) return null;

            if (m_AchList.Count <= datapos)
            {
                return null;
            }

            AchievementData sel = m_AchList[datapos];

            itemInfo.SetAchieveItem(sel);

            return itemInfo;
        }

        /// <summary>
        /// Hides every main, sub, term-sub and step marker; the refresh methods only switch markers
        /// on, so this runs first to clear old ones.
        /// </summary>
        public void ResetExc()
        {
            for (int i = 0; i < EXT_MainExc.Length; ++i)
            {
                EXT_MainExc[i].SetActive(false);
            }

            for (int i = 0; i < EXT_SubExc.Length; ++i)
            {
                EXT_SubExc[i].SetActive(false);
            }

            for (int i = 0; i < EXT_TermSubExc.Length; ++i)
            {
                EXT_TermSubExc[i].SetActive(false);
            }

            EXT_StepSubExc.SetActive(false);
        }

        public void refreshMainExc(int nIndex)
        {
            EXT_MainExc[nIndex].SetActive(true);
        }
        /// <summary>
        /// The index goes to EXT_SubExc or EXT_TermSubExc according to the stored main tab, so
        /// Showtab must have set AchTab_MainState first; for any other main tab the index is
        /// ignored and the single step marker is lit.
        /// </summary>
        public void refreshExc(int nIndex)
        {
            if (AchTab_MainState == E_AchMain_Tab.ACHMAIN_MOTION)
            {
                EXT_SubExc[nIndex].SetActive(true);
            }
            else if (AchTab_MainState == E_AchMain_Tab.ACHMAIN_TERM)
            {
                EXT_TermSubExc[nIndex].SetActive(true);
            }
            else
            {
                EXT_StepSubExc.SetActive(true);
            }
        }

        /// <summary>
        /// Searches only direct children and returns the first whose name matches exactly, or null
        /// when none does.
        /// </summary>
        public GameObject GetChildObj(GameObject source, string strName)
        {
            GameObject finder = null;

            // Get Child Tab
            for (int i = 0; i < source.transform.childCount; ++i)
            {
                Transform xformChild = source.transform.GetChild(i);

                if (xformChild.name.Equals(strName))
                {
                    finder = xformChild.gameObject;
                    break;
                }
            }

            return finder;
        }

        /// <summary>
        /// The button at nIndex gets a white label and its active sprite, every other one a gray
        /// label and its disable sprite; an nIndex out of range leaves all disabled. EXT_DisableBtn
        /// and EXT_ActiveBtn must be at least as long as EXT_MainBtn.
        /// </summary>
        public void SetDisableMainBtn(int nIndex)
        {
            for (int i = 0; i < EXT_MainBtn.Length; ++i)
            {
                UILabel label = GetChildObj(EXT_MainBtn[i], Disable_Label_Name).GetComponent<UILabel>();

                if (label == null)
                {
                    continue;
                }

                if (nIndex == i)
                {
                    label.color = Color.white;
                    EXT_DisableBtn[i].SetActive(false);
                    EXT_ActiveBtn[i].SetActive(true);
                }
                else
                {
                    label.color = DisableColor;
                    EXT_DisableBtn[i].SetActive(true);
                    EXT_ActiveBtn[i].SetActive(false);
                }
            }
        }

        public override void OnBegin()
        {
            // Opens on main tab 0 with sub tab 0 each time the element begins.
            Showtab(0, 0);
        }

        /// <summary>
        /// The ints are cast straight to the tab enums with no range check; a sub index matching no
        /// button leaves every sub tab in its unselected look.
        /// </summary>
        public void Showtab(int nMainIndex, int nSubIndex)
        {
            AchTab_MainState = (E_AchMain_Tab)nMainIndex;

            SetDisableMainBtn(nMainIndex);

            if (AchTab_MainState == E_AchMain_Tab.ACHMAIN_MOTION)
            {
                // Only the chosen main tab's sub state is updated, so the other sub state keeps
                // its last value.
                AchTab_SubState = (E_AchSub_Tab)nSubIndex;
                // Where Sub Mode
                for (int i = 0; i < EXT_ActTabSelect.Length; ++i)
                {
                    if (nSubIndex == i)
                    {
                        EXT_ActTabSelect[i].SetActive(true);
                        EXT_DisTabSelect[i].SetActive(false);
                    }
                    else
                    {
                        EXT_ActTabSelect[i].SetActive(false);
                        EXT_DisTabSelect[i].SetActive(true);
                    }
                    // EXT_ActTabSelect sets the loop count, so EXT_DisTabSelect and EXT_SubButtons
                    // need at least as many entries; the term loops pair EXT_ActTermTabSelect with
                    // EXT_TermSubButtons the same way.
                    EXT_SubButtons[i].SetActive(true);

                }

                for (int i = 0; i < EXT_ActTermTabSelect.Length; ++i)
                {
                    EXT_TermSubButtons[i].SetActive(false);
                }
                EXT_StepSubButton.SetActive(false);
            }
            else if (AchTab_MainState == E_AchMain_Tab.ACHMAIN_TERM)
            {
                AchTab_TermSubState = (E_AchTermSub_Tab)nSubIndex;
                // Where Sub Mode
                for (int i = 0; i < EXT_ActTermTabSelect.Length; ++i)
                {
                    if (nSubIndex == i)
                    {
                        EXT_ActTermTabSelect[i].SetActive(true);
                        EXT_DisTermTabSelect[i].SetActive(false);
                    }
                    else
                    {
                        EXT_ActTermTabSelect[i].SetActive(false);
                        EXT_DisTermTabSelect[i].SetActive(true);
                    }
                    EXT_TermSubButtons[i].SetActive(true);
                }

                for (int i = 0; i < EXT_ActTabSelect.Length; ++i)
                {
                    EXT_SubButtons[i].SetActive(false);
                }
                EXT_StepSubButton.SetActive(false);
            }
            else
            {
                // Any other main tab has no sub tabs: both sub-button sets are hidden and only the
                // step button is shown.
                for (int i = 0; i < EXT_ActTabSelect.Length; ++i)
                {
                    EXT_SubButtons[i].SetActive(false);
                }

                for (int i = 0; i < EXT_ActTermTabSelect.Length; ++i)
                {
                    EXT_TermSubButtons[i].SetActive(false);
                }
                EXT_StepSubButton.SetActive(true);
            }
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }

        public override void Show()
        {
            base.Show();
        }

        /// <summary>
        /// Resets the scroll view, lays the grid out again and sets the drag amount to 0,0 so the
        /// list starts at its beginning.
        /// </summary>
        public void Reposition()
        {
            EXT_ScrollView.ResetPosition();
            EXT_ItemGrid.Reposition();
            EXT_ScrollView.SetDragAmount(0, 0, false);
        }

        /// <summary>
        /// Keeps the caller's list by reference, so later changes to it show up on the next bind;
        /// the scroll view is then rebuilt with the new count.
        /// </summary>
        public void AchListUpdate(List<AchievementData> AchList)
        {
            m_AchList = AchList;
            
            InitDataInfinite();
        }
        protected override void InitDataInfinite()
        {
            ScrollView.DataNum = m_AchList.Count;
            ScrollView.InitData();
        }
    }
}
