/*
 * Keeps one monster's entry in the skill panel: a face, a stun marker and two slot buttons. A slot
 * button is enabled only when the slot is registered, its wait turns have run out, and the unit is
 * neither dead nor stunned. m_registered, m_ready, m_isDeath and m_isStun hold these conditions,
 * and RefreshButtons recomputes the buttons from them after each change. Death stays set until
 * RegisterFace resets it.
 */
using UnityEngine;

namespace Game.Battle
{
    /// <summary>
    /// 스킬 패널의 한 몬스터 칸: 얼굴과 스킬 슬롯 둘 (대기 턴, 예약 순서, 사망/기절 표시)
    /// </summary>
    public class GUIUnitSkill : MonoBehaviour
    {
        private const int MAX_SLOT = 2;

        public UISprite EXT_Face;
        public GameObject EXT_Stun;
        public GUIUnitSkillButton[] EXT_Slots = new GUIUnitSkillButton[MAX_SLOT];

        /// <summary>
        /// Per-slot flags. A slot is registered by RegisterSlot and becomes ready when its
        /// remaining wait is zero or less.
        /// </summary>
        private bool[] m_registered = new bool[MAX_SLOT];
        private bool[] m_ready = new bool[MAX_SLOT];
        private bool m_isDeath = false;
        private bool m_isStun = false;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void AllShow()
        {
            gameObject.SetActive(true);
            for (int i = 0; i < MAX_SLOT; ++i)
            {
                if (EXT_Slots[i] != null)
                    EXT_Slots[i].gameObject.SetActive(m_registered[i]);
            }
        }

        public void AllHide()
        {
            for (int i = 0; i < MAX_SLOT; ++i)
            {
                if (EXT_Slots[i] != null)
                    EXT_Slots[i].gameObject.SetActive(false);
            }
            gameObject.SetActive(false);
        }

        public void RegisterFace(string faceName)
        {
            if (EXT_Face != null)
            {
                EXT_Face.spriteName = faceName;
                EXT_Face.color = Color.white;
            }
            m_isDeath = false;
            m_isStun = false;
            if (EXT_Stun != null)
                EXT_Stun.SetActive(false);
        }

        // 슬롯 등록: turn = 지금 남은 대기 턴, maxTurn = 스킬의 대기 턴
        public void RegisterSlot(int actorOffset, int index, int turn, int maxTurn, string iconName)
        {
            GUIUnitSkillButton slot = EXT_Slots[index];
            slot.ActorOffset = actorOffset;
            slot.SkillIndex = index;
            slot.gameObject.SetActive(true);
            slot.EXT_Icon.spriteName = iconName;
            slot.EXT_ReserveText.text = string.Empty;

            // RegisterSlot indexes EXT_Slots directly, so index must be 0 or 1 and that slot must
            // be assigned.
            m_registered[index] = true;
            SetTurn(index, turn);
        }

        public void UpdateSlot(int index, TurnSkillData turnSkillData)
        {
            if (!m_registered[index] || turnSkillData == null)
                return;

            // The cooldown is rounded up, so 0.2 remaining still shows 1 and keeps the button off.
            // Only a value of 0 or less makes the slot ready.
            SetTurn(index, Mathf.CeilToInt(turnSkillData.CoolDownTime));
        }

        public void Disable()
        {
            for (int i = 0; i < MAX_SLOT; ++i)
                Disable(i);
        }

        public void Disable(int index)
        {
            GUIUnitSkillButton slot = EXT_Slots[index];
            if (slot == null)
                return;

            // A registered slot keeps its icon when disabled; an unregistered slot loses its icon.
            if (!m_registered[index])
                slot.EXT_Icon.spriteName = string.Empty;
            slot.EXT_Button.isEnabled = false;
            m_ready[index] = false;
        }

        public void DeathSlots()
        {
            m_isDeath = true;
            if (EXT_Face != null)
                EXT_Face.color = Color.gray;
            if (EXT_Stun != null)
                EXT_Stun.SetActive(false);
            Disable();
        }

        public void StunSlots()
        {
            if (m_isDeath)
                return;

            m_isStun = true;
            if (EXT_Stun != null)
                EXT_Stun.SetActive(true);
            RefreshButtons();
        }

        public void NormalSlots()
        {
            // Ignored while dead, so ending a stun can't bring a dead unit's buttons back.
            if (m_isDeath)
                return;

            m_isStun = false;
            if (EXT_Stun != null)
                EXT_Stun.SetActive(false);
            RefreshButtons();
        }

        // order: 예약 순서 (0부터), 음수면 예약 없음
        public void ShowReserve(int index, int order)
        {
            GUIUnitSkillButton slot = EXT_Slots[index];
            if (slot == null)
                return;

            // Order is shown one-based: order 0 shows "1" and order 2 shows "3". Any negative
            // order clears the label.
            slot.EXT_ReserveText.text = order < 0 ? string.Empty : (order + 1).ToString();
        }

        public void HideReserve(int index)
        {
            ShowReserve(index, -1);
        }

        private void SetTurn(int index, int turn)
        {
            GUIUnitSkillButton slot = EXT_Slots[index];
            // A turn of 0 or less shows no number and marks the slot ready. For example, turn 2
            // shows "2" and keeps the button off.
            slot.EXT_TurnText.text = turn > 0 ? turn.ToString() : string.Empty;
            m_ready[index] = turn <= 0;
            RefreshButtons();
        }

        private void RefreshButtons()
        {
            for (int i = 0; i < MAX_SLOT; ++i)
            {
                if (!m_registered[i] || EXT_Slots[i] == null)
                    continue;
                // Unregistered slots are skipped, so the off state that Disable gave them is left
                // alone.
                EXT_Slots[i].EXT_Button.isEnabled = m_ready[i] && !m_isDeath && !m_isStun;
            }
        }
    }
}
