/*
 * Shows the battle skill bar: one GUIUnitSkill panel per actor offset, each with up to two skill
 * slots, plus one shared tooltip. Create fills a unit's panel from its Skill component and records
 * each present skill in m_TooltipIndexList under the pair of offset and slot. SetTooltipInfo later
 * looks up that pair to fill the tooltip labels. The remaining methods pass per-unit state changes
 * such as death, stun, reservation order or visibility on to the panel at that offset. OnEnd
 * clears the tooltip list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Battle
{
    /// <summary>
    /// Links a tooltip entry to the actor offset and slot index that Create used for the skill.
    /// </summary>
    public struct SkillIndexData
    {
        public int m_nOffset;
        public int m_nIndex;
        public Game.Table.UnitSkill m_Skill;
        public SkillIndexData(int nOffset, int nIndex, Game.Table.UnitSkill skill)
        {
            m_nOffset = nOffset;
            m_nIndex = nIndex;
            m_Skill = skill;
        }
    }

    public class GUIUnitSkillContainer : GameGUIIElement
    {
        /// <summary>
        /// Slots per unit; Create and ShowReserve loop over indices 0 and 1.
        /// </summary>
        private const int MAX_SKILL = 2;

        public GameObject EXT_Tooltip;
        public UILabel EXT_SkillName;
        public UILabel EXT_SkillTurn;
        public UILabel EXT_SkillDesc;
        /// <summary>
        /// Grows with each Create and is only emptied in OnEnd. Creating the same unit twice adds
        /// duplicate pairs, and SetTooltipInfo then uses the first match.
        /// </summary>
        private List<SkillIndexData> m_TooltipIndexList = new List<SkillIndexData>();

        /// <summary>
        /// Indexed by actor offset; an offset outside the array throws IndexOutOfRangeException.
        /// </summary>
        public GUIUnitSkill[] m_unitSkills = new GUIUnitSkill[5];

        /// <summary>
        /// Searches the list linearly for the pair. If nothing matches, the labels keep their
        /// previous text. The turn label formats text 201 with TurnCount, and the description text
        /// receives damage_rate as its argument.
        /// </summary>
        public void SetTooltipInfo(int nOffset, int nIndex)
        {
            Game.Table.UnitSkill skillData = null;
            for(int i = 0; i < m_TooltipIndexList.Count; i++)
            {
                if(m_TooltipIndexList[i].m_nOffset == nOffset)
                {
                    if(m_TooltipIndexList[i].m_nIndex == nIndex)
                    {
                        skillData = m_TooltipIndexList[i].m_Skill;
                        break;
                    }
                }
            }

            if(skillData == null)
            {
                return;
            }

            EXT_SkillName.text = GameText.GetText(skillData.NameStringIndex);
            EXT_SkillTurn.text = string.Format(GameText.GetText(201), skillData.TurnCount);
            EXT_SkillDesc.text = GameText.GetText(skillData.DescStringIndex, skillData.damage_rate);
        }

        public void ShowTooltip()
        {
            EXT_Tooltip.SetActive(true);
        }

        public void HideTooltip()
        {
            EXT_Tooltip.SetActive(false);
        }

        public void AddTooltipList(int nOffset, int nIndex, Game.Table.UnitSkill skillData)
        {
            SkillIndexData index = new SkillIndexData(nOffset, nIndex, skillData);
            m_TooltipIndexList.Add(index);
        }

        /// <summary>
        /// Each present skill shows the panel, registers its slot with the turn count and icon, and
        /// adds a tooltip entry. Each missing skill disables its slot. The face name is read only
        /// when at least one skill exists; otherwise RegisterFace gets an empty string.
        /// </summary>
        public GUIUnitSkill Create(int actorOffset, Skill skill)
        {
            GUIUnitSkill guiSkill = m_unitSkills[actorOffset];
            string imgName = string.Empty;

            for (int i = 0; i < MAX_SKILL; ++i)
            {
                var data = skill.GetSkillByIndex(i);
                if (null != data)
                {
                    int property = (int)skill.GetActor().UnitBase.Data.UnitProperty;
                    imgName = skill.GetActor().UnitBase.Data.FaceName;
                    guiSkill.Show();
                    guiSkill.RegisterSlot(actorOffset, i, 0, data.TurnCount, data.SkillIcon);
                    
                    AddTooltipList(actorOffset, i, data);
                }
                else
                {
                    guiSkill.Disable(i);
                }
            }

            guiSkill.RegisterFace(imgName);
            HideTooltip();
            
            return guiSkill;
        }

        /// <summary>
        /// Only this method checks for an unassigned panel; the other per-unit methods assume it is
        /// set.
        /// </summary>
        public void UpdateUnitSkill(int actorOffset, int index, TurnSkillData turnSkillData)
        {
            GUIUnitSkill guiSkill = m_unitSkills[actorOffset];
            if(null == guiSkill)
            {
                return;
            }

            guiSkill.UpdateSlot(index, turnSkillData);
        }

        public void OnDeathUnitSkill(int actorOffset)
        {
            GUIUnitSkill guiSkill = m_unitSkills[actorOffset];
            guiSkill.DeathSlots();
        }

        public void OnStunUnitSkill(int actorOffset)
        {
            GUIUnitSkill guiSkill = m_unitSkills[actorOffset];
            guiSkill.StunSlots();
        }

        public void OnNormalUnitSkill(int actorOffset)
        {
            GUIUnitSkill guiSkill = m_unitSkills[actorOffset];
            guiSkill.NormalSlots();
        }

        /// <summary>
        /// Every unit and slot gets its reservation's position in the list, or -1 when none exists.
        /// For example, the list [(2,1),(0,0)] gives unit 2 slot 1 the value 0, unit 0 slot 0 the
        /// value 1, and -1 everywhere else. Every entry of m_unitSkills must be assigned here.
        /// </summary>
        public void ShowReserve(List<SkillReserve> reserveList)
        {
            for (int i = 0; i < m_unitSkills.Length; ++i)
            {
                for (int j = 0; j < MAX_SKILL; ++j)
                {
                    GUIUnitSkill skill = m_unitSkills[i];
                    var reserve = reserveList.Find(a => a.ActorOffset == i && a.SkillIndex == j);
                    if (null != reserve)
                    {
                        skill.ShowReserve(j, reserveList.IndexOf(reserve));
                    }
                    else
                    {
                        skill.ShowReserve(j, -1);
                    }
                }
            }
        }

        public void HideReserve(int actorOffset, int skillIndex)
        {
            GUIUnitSkill guiSkill = m_unitSkills[actorOffset];
            guiSkill.HideReserve(skillIndex);
        }

        public void AllHide(int actorOffset)
        {
            GUIUnitSkill guiSkill = m_unitSkills[actorOffset];
            guiSkill.AllHide();
        }

        /// <summary>
        /// Calls Disable with no slot argument, covering the whole panel, unlike Create's per-slot
        /// Disable(i).
        /// </summary>
        public void AllDisable(int actorOffset)
        {
            GUIUnitSkill guiSkill = m_unitSkills[actorOffset];
            guiSkill.Disable();
        }

        public void AllShow(int actorOffset)
        {
            GUIUnitSkill guiSkill = m_unitSkills[actorOffset];
            guiSkill.AllShow();
        }

        private void PlayButtonEffect(string aniName)
        {
        }

        public override void OnBegin()
        {
        }

        public override void OnUpdate()
        {
        }

        /// <summary>
        /// Only the tooltip list is reset; the slot panels keep whatever state they last showed.
        /// </summary>
        public override void OnEnd()
        {
            m_TooltipIndexList.Clear();
        }
    }
}
