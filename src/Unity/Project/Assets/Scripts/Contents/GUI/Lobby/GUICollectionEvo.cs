/*
 * Shows one unit's details at its maximum level: its name, property icon, stats, leader and active
 * skills at a skill level the user can step through, its grade stars, and a list of the units it
 * evolves into. Setting SelectedIndex or calling Show runs UISetting, which reads the Unit row and
 * then calls SetSkills, CreateList and SetGrade in turn. CreateList scans the Evolution table for
 * rows matching the selection, and AddEvoList replaces the grid's entries with one prefab instance
 * per target. SetSkillLeft and SetSkillRight change only SkillLevel and redraw the skill section.
 * OnBegin has to run before the first SetGrade, because it fills the star list that SetGrade
 * toggles.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Game.SceneUtility;
using Game.Table;
using Game.User;
using Evolution = Game.Table.Evolution;

namespace Game.Lobby
{
    public class GUICollectionEvo : GameGUIIElement
    {
        public GameObject EXT_GameObject;

        public UILabel EXT_BigName;
        public UITexture EXT_PropertyIcon;
        public UILabel EXT_PropertyName;

        public UILabel EXT_UnitName;
        public UILabel EXT_UnitLevel;
        public UILabel EXT_HP;
        public UILabel EXT_AT;
        public UILabel EXT_DF;
        public UILabel EXT_SP;
        public UILabel EXT_CT;

        public UI2DSprite EXT_LeaderSkillIcon;
        public UILabel EXT_LeaderSkillName;
        public UILabel EXT_LeaderSkillExp;
        
        public UI2DSprite EXT_Skill1Icon;
        public UILabel EXT_Skill1Name;
        public UILabel EXT_Skill1Exp;
        public UILabel EXT_Skill1Cool;

        public UI2DSprite EXT_Skill2Icon;
        public UILabel EXT_Skill2Name;
        public UILabel EXT_Skill2Exp;
        public UILabel EXT_Skill2Cool;

        public GameObject EXT_Prefab;
        public Texture2D[] EXT_UnitPropertyList;

        public UIGrid EXT_Grid;
        public UIScrollView EXT_scrollView;

        public GameObject EXT_SkillButtonRoot;

        public GameObject GRADE_STAT_OBJECT;

        /// <summary>
        /// Holds the children of GRADE_STAT_OBJECT sorted by name, so position i holds the star
        /// object for grade i+1.
        /// </summary>
        private List<GameObject> m_gradestartobjList = new List<GameObject>();

        public GameObject LimitEvoObject;

        /// <summary>
        /// Maps each evolution target's unit index to its instantiated row; Dictionary.Add throws
        /// if the same target appears twice in one list.
        /// </summary>
        public Dictionary<int, GameObject> m_EvoList = new Dictionary<int, GameObject>();

        private int m_selectIndex;

        /// <summary>
        /// Level passed with each skill table lookup; the arrow handlers keep it in 0..5 and
        /// UISetting resets it to 0.
        /// </summary>
        private int SkillLevel;

        /// <summary>
        /// The setter rebuilds the whole panel, so assigning the current index again still
        /// recreates the evolution rows.
        /// </summary>
        public int SelectedIndex
        {
            set
            {
                m_selectIndex = value;
                UISetting();
            }

            get
            {
                return m_selectIndex;
            }
        }

        /// <summary>
        /// If no Unit row exists for the index, it returns early and whatever the panel showed
        /// before stays on screen.
        /// </summary>
        public void UISetting()
        {
            Unit unit = Manager.Get<Unit>(SelectedIndex);
            if (null == unit)
            {
                return;
            }

            EXT_BigName.text = GameText.GetText(unit.NameStringIndex);   
            EXT_PropertyName.text = GameUtil.GetPropertyName(unit.UnitProperty);

            // Reset before SetSkills so every newly selected unit opens at the first skill level.
            SkillLevel = 0;
            // 스킬없으면 안보이게 하도록 
            EXT_SkillButtonRoot.SetActive(unit.PowerUp != 0);

            // The property enum value is used as an array index; with three textures, property
            // value 3 clears the icon instead of reading past the end.
            if (EXT_UnitPropertyList.Length > (int)unit.UnitProperty)
            {
                EXT_PropertyIcon.mainTexture = EXT_UnitPropertyList[(int)unit.UnitProperty];
            }
            else
            {
                EXT_PropertyIcon.mainTexture = null;
            }

            EXT_UnitName.text = GameText.GetText(unit.NameStringIndex);
            EXT_UnitLevel.text = unit.MaxLevel.ToString();
            // All stats are computed at MaxLevel, not at any level the player owns.
            EXT_HP.text = unit.HP(unit.MaxLevel).ToString();
            EXT_AT.text = unit.Attack(unit.MaxLevel).ToString();
            EXT_DF.text = unit.Defense(unit.MaxLevel).ToString();
            EXT_SP.text = unit.TurnSpeed(unit.MaxLevel).ToString();
            // The critical value is divided by 100 and shown with two decimals; a stored value of
            // 1250 displays as "12.50%".
            EXT_CT.text = string.Format("{0:F2}", unit.Critical(unit.MaxLevel) / 100f) + "%";

            // 스킬 정보  11.Scene_evolutionConfirm.prefab 참조
            SetSkills();
            CreateList();


            //set grade
            SetGrade(unit.EvGrade);
        }

        /// <summary>
        /// Wraps downward, so stepping left from level 0 goes to level 5.
        /// </summary>
        public void SetSkillLeft()
        {
            SkillLevel--;
            if (SkillLevel < 0)
            {
                SkillLevel = 5;
            }

            SetSkills();
        }

        /// <summary>
        /// Wraps upward, so stepping right from level 5 returns to level 0.
        /// </summary>
        public void SetSkillRight()
        {
            SkillLevel++;
            if (SkillLevel > 5)
            {
                SkillLevel = 0;
            }

            SetSkills();
        }

        /// <summary>
        /// Re-reads the unit on each call because it also runs from the arrow handlers without
        /// UISetting.
        /// </summary>
        private void SetSkills()
        {
            Unit unit = Manager.Get<Unit>(SelectedIndex);
            if (null == unit)
            {
                return;
            }

            // A leader skill index of 0 means none; the name is blanked, the icon cleared and text
            // 204 is shown as the description.
            if (unit.LeaderSkillIndex == 0)
            {
                EXT_LeaderSkillName.text = string.Empty;
                EXT_LeaderSkillExp.text = GameText.GetText(204);
                EXT_LeaderSkillIcon.sprite2D = null;
            }
            else
            {
                // Both the leader and active skill rows are looked up by their index together with
                // the current SkillLevel.
                LeaderSkill leader = Manager.Get<LeaderSkill>(unit.LeaderSkillIndex, SkillLevel);
                EXT_LeaderSkillIcon.sprite2D = IconResource.CreateIconSprite(leader.LeaderSkillIconPath);
                EXT_LeaderSkillName.text = GameText.GetText(leader.NameStringIndex); ;
                EXT_LeaderSkillExp.text = DraderexItem.GetPassiveSkillString(leader);
            }

            // With no active skills, both skill slots are hidden.
            if (unit.SkillIndex.Length <= 0)
            {
                EXT_Skill1Icon.gameObject.SetActive(false);
                EXT_Skill1Name.gameObject.SetActive(false);
                EXT_Skill1Exp.gameObject.SetActive(false);
                EXT_Skill1Cool.gameObject.SetActive(false);

                EXT_Skill2Icon.gameObject.SetActive(false);
                EXT_Skill2Name.gameObject.SetActive(false);
                EXT_Skill2Exp.gameObject.SetActive(false);
                EXT_Skill2Cool.gameObject.SetActive(false);

                return;
            }


            // If the first skill has no row at this level, both slots are hidden, even when a
            // second skill exists.
            UnitSkill skill1 = Manager.Get<UnitSkill>(unit.SkillIndex[0], SkillLevel);
            if (null == skill1)
            {
                EXT_Skill1Icon.gameObject.SetActive(false);
                EXT_Skill1Name.gameObject.SetActive(false);
                EXT_Skill1Exp.gameObject.SetActive(false);
                EXT_Skill1Cool.gameObject.SetActive(false);

                EXT_Skill2Icon.gameObject.SetActive(false);
                EXT_Skill2Name.gameObject.SetActive(false);
                EXT_Skill2Exp.gameObject.SetActive(false);
                EXT_Skill2Cool.gameObject.SetActive(false);

                return;
            }


            EXT_Skill1Icon.gameObject.SetActive(true);
            EXT_Skill1Name.gameObject.SetActive(true);
            EXT_Skill1Exp.gameObject.SetActive(true);
            EXT_Skill1Cool.gameObject.SetActive(true);

            Sprite skillIcon = IconResource.CreateSkillIconSprite(unit.SkillIndex[0]);
            EXT_Skill1Icon.sprite2D = skillIcon;
            EXT_Skill1Name.text = GameText.GetText(skill1.NameStringIndex);
            // The description text takes damage_rate as its argument, and text 201 takes TurnCount
            // for the cooldown line.
            EXT_Skill1Exp.text = GameText.GetText(skill1.DescStringIndex, skill1.damage_rate);
            EXT_Skill1Cool.text = GameText.GetText(201, skill1.TurnCount);


            // The second slot needs a second array entry that is also nonzero; the skill1 variable
            // is reused to hold the second skill.
            if (unit.SkillIndex.Length > 1 && unit.SkillIndex[1] != 0)
            {
                EXT_Skill2Icon.gameObject.SetActive(true);
                EXT_Skill2Name.gameObject.SetActive(true);
                EXT_Skill2Exp.gameObject.SetActive(true);
                EXT_Skill2Cool.gameObject.SetActive(true);

                skill1 = Manager.Get<UnitSkill>(unit.SkillIndex[1], SkillLevel);

                EXT_Skill2Icon.sprite2D = IconResource.CreateSkillIconSprite(unit.SkillIndex[1]);
                EXT_Skill2Name.text = GameText.GetText(skill1.NameStringIndex);
                EXT_Skill2Exp.text = GameText.GetText(skill1.DescStringIndex, skill1.damage_rate);
                EXT_Skill2Cool.text = GameText.GetText(201, skill1.TurnCount);
            }
            else
            {
                EXT_Skill2Icon.gameObject.SetActive(false);
                EXT_Skill2Name.gameObject.SetActive(false);
                EXT_Skill2Exp.gameObject.SetActive(false);
                EXT_Skill2Cool.gameObject.SetActive(false);
            }
        }

        // 진화할아이들 리스트
        void CreateList()
        {
            List<int> unitCreateIndex = new List<int>();

            // Evolution rows are matched on their Index as the source unit, and Evol_Index names
            // the unit it becomes.
            Table.Table table = Game.Table.Manager.GetTable<Evolution>();
            foreach (KeyValuePair<long, ITableItem> item in table.Elements)
            {
                Evolution evol = item.Value as Evolution;
                if (evol == null)
                {
                    continue;
                }

                if (evol.Index != SelectedIndex)
                {
                    continue;
                }

                // Rows are added in the table's iteration order, which sets the order they appear
                // in the grid.
                Unit unit = Manager.Get<Unit>(evol.Evol_Index);
                unitCreateIndex.Add(unit.Index);
            }

            AddEvoList(unitCreateIndex);

            // LimitEvoObject is shown only when no evolution row matched the selected unit.
            if (0 == unitCreateIndex.Count)
            {
                LimitEvoObject.SetActive(true);
            }
            else
            {
                LimitEvoObject.SetActive(false);
            }

        }

        /// <summary>
        /// Empties the grid before a rebuild and clears the map so later Add calls start fresh.
        /// </summary>
        void DeleteList()
        {
            
            foreach(KeyValuePair<int,GameObject> kv in m_EvoList)
            {
                // Deactivating first hides the row at once, because Unity only destroys the object
                // after the current update loop.
                kv.Value.SetActive(false);

                UnityEngine.Object.DestroyObject(kv.Value);
            }

            m_EvoList.Clear();
        }

        void AddEvoList(List<int> list)
        {
            // Previous rows must go first, or rows from the last selected unit would stay in the
            // grid.
            DeleteList();

            int startIndex = 0;
            foreach (int draderexInx in list)
            {
                GameObject copyObj = GameObject.Instantiate(EXT_Prefab) as GameObject;
                // Parented under the grid with scale and position reset so the grid's Reposition
                // sets the final layout.
                copyObj.transform.parent = EXT_Grid.transform;
                copyObj.transform.localScale = Vector2.one;
                copyObj.transform.localPosition = Vector2.zero;

                GUICollectionEvolInfo referObj = copyObj.GetComponent<GUICollectionEvolInfo>();
                // Each row fills in its own display from the target unit index.
                referObj.SetEvolInfo(draderexInx);

                m_EvoList.Add(draderexInx, copyObj);

                startIndex++;
            }


            // Activated only after every row exists, just before the layout pass.
            foreach (KeyValuePair<int, GameObject> kv in m_EvoList)
            {
                kv.Value.SetActive(true);
            }
            
            // Resets the scroll view, forces an immediate grid layout, then scrolls to the start
            // so the first row is visible.
            EXT_scrollView.ResetPosition();
            EXT_Grid.repositionNow = true;
            EXT_Grid.Reposition();
            EXT_scrollView.SetDragAmount(0.0f, 0.0f, false);
        }

        /// <summary>
        /// Activates the root and then redraws the panel for whatever SelectedIndex holds.
        /// </summary>
        public override void Show()
        {
            EXT_GameObject.SetActive(true);
            UISetting();
        }

        public override void Hide()
        {
            EXT_GameObject.SetActive(false);
        }

        /// <summary>
        /// Caches the grade star objects once, before any SetGrade call can use them.
        /// </summary>
        public override void OnBegin()
        {
            FindGradeObejct();
        }

        private void FindGradeObejct()
        {
            Transform parent = GRADE_STAT_OBJECT.transform;
            int childCount = parent.childCount;
            m_gradestartobjList.Clear();
            for (int i = 0; i < childCount; i++)
            {
                Transform grade = parent.GetChild(i);

                m_gradestartobjList.Add(grade.gameObject);
            }

            // Sorted with a culture-aware string comparison, so a child named "10" sorts before
            // one named "2".
            m_gradestartobjList.Sort((GameObject x, GameObject y) =>
            {
                return string.Compare(x.name, y.name);
            });
        }

        /// <summary>
        /// Turns the grade enum into a list index by subtracting one; grade 3 shows only the third
        /// star object, and a value of 0 or one beyond the star count shows none.
        /// </summary>
        private void SetGrade(E_DraderexGrade grade)
        {
            int nGrade = (int)grade - 1;
            for (int i = 0; i < m_gradestartobjList.Count; i++)
            {
                if (nGrade == i)
                {
                    m_gradestartobjList[i].SetActive(true);
                }
                else
                {
                    m_gradestartobjList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// No per-frame work; the panel changes only through the setter, Show and the skill arrows.
        /// </summary>
        public override void OnUpdate()
        {
        }

        /// <summary>
        /// Nothing is released here; instantiated rows stay until the next DeleteList.
        /// </summary>
        public override void OnEnd()
        {
        }
    }
}
