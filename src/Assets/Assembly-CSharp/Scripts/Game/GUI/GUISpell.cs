/*
 * Drives a spell panel that has five buttons keyed by spell type and a detail area for the
 * selected spell. OnBegin hides the panel and tags each button with its E_SpellType. It also
 * routes each button's click to GUISpellEvents.OnSelectSpell on the same object and registers the
 * button in m_spellButton. All later per-type methods look their button up in that dictionary.
 * SetInformation, NotLearnSpell and UpdateSpell change one button's level text, lock state or turn
 * count. SetSelectSpell fills the detail area from table data and ClearSelectSpell blanks it.
 */
using Game.Table;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Battle
{
    public class GUISpell : GameGUIIElement
    {
        public int EXT_NotLearnStringIndex;
        public int EXT_NotLearnFontSize = 32;
        public GUISpellButton EXT_AttackSpell;
        public GUISpellButton EXT_DefenseSpell;
        public GUISpellButton EXT_CriticalSpell;
        public GUISpellButton EXT_HealSpell;
        public GUISpellButton EXT_CleansSpell;
        public GUISpellButton EXT_SelectSpell;
        public UILabel EXT_NeedMoneyLabel;
        public UIButton EXT_SpellUseButton;
        public UILabel EXT_SelectName;
        public UILabel EXT_DescName;
        /// <summary>
        /// Filled once in OnBegin with the five types. Looking up an unregistered type throws
        /// KeyNotFoundException, and running OnBegin twice would throw on the duplicate Add.
        /// </summary>
        private Dictionary<E_SpellType, GUISpellButton> m_spellButton = new Dictionary<E_SpellType, GUISpellButton>();

        public override void OnBegin()
        {
            base.transform.position = Vector3.zero;

            GUISpellEvents component = base.GetComponent<GUISpellEvents>();
            // The delegate captures the one GUISpellEvents component, so every button reports its
            // click to the same handler.
            Action<E_SpellType, GUISpellButton> action = delegate (E_SpellType type, GUISpellButton button) {
                button.EXT_SpellType = type;
                button.EXT_SpellButton.onClick.Add(new EventDelegate(new EventDelegate.Callback(component.OnSelectSpell)));
                this.m_spellButton.Add(type, button);
                return;
            };
            base.Hide();
            action(E_SpellType.ATTACK, this.EXT_AttackSpell);
            action(E_SpellType.DEFENSE, this.EXT_DefenseSpell);
            action(E_SpellType.CRITICAL, this.EXT_CriticalSpell);
            action(E_SpellType.HEAL, this.EXT_HealSpell);
            action(E_SpellType.CLEANSE, this.EXT_CleansSpell);
        }


        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }


        /// <summary>
        /// Only the level text changes. The red colour and the disabled state set by NotLearnSpell
        /// are left as they are.
        /// </summary>
        public void SetInformation(Table.Spell spellData)
        {
            GUISpellButton button = this.m_spellButton[spellData.SpellType];
            button.EXT_LevelText.text = this.getLevelText(spellData.SpellLevel);
        }

        /// <summary>
        /// Locks the button: the level label shows the required level in red, for example reqLev 5
        /// gives "LV. 5", and the button stops taking clicks. Nothing in this file enables it
        /// again.
        /// </summary>
        public void NotLearnSpell(E_SpellType type, int reqLev)
        {
            GUISpellButton button = this.m_spellButton[type];
            button.EXT_TurnText.fontSize = this.EXT_NotLearnFontSize;
            button.EXT_TurnText.text = GameText.GetText(this.EXT_NotLearnStringIndex);
            button.EXT_TurnText.text = string.Empty;
            button.EXT_TurnText.color = Color.red;
            button.EXT_LevelText.text = "LV. " + reqLev.ToString();
            button.EXT_LevelText.color = Color.red;
            button.EXT_SpellButton.isEnabled = false;
        }

        /// <summary>
        /// A zero or negative count shows a blank label, so 3 shows "3" and 0 shows nothing.
        /// </summary>
        public void UpdateSpell(E_SpellType type, int turnCount)
        {
            GUISpellButton button = this.m_spellButton[type];
            if (turnCount <= 0)
            {
                button.EXT_TurnText.text = string.Empty;
            }
            else
            {
                button.EXT_TurnText.text = turnCount.ToString();
            }
        }

        /// <summary>
        /// The cost appears as a plain number. isUse only decides whether the use button is
        /// enabled.
        /// </summary>
        public void SetSelectSpell(Table.Spell spellData, bool isUse)
        {
            this.EXT_SelectSpell.EXT_LevelText.text = this.getLevelText(spellData.SpellLevel);
            this.EXT_NeedMoneyLabel.text = spellData.SpellCost.ToString();
            this.EXT_SelectSpell.EXT_SpellSprite.spriteName = this.getSpellIconNameByType(spellData.SpellType);
            this.EXT_SelectName.text = GameText.GetText(spellData.NameStringIndex);
            this.EXT_DescName.text = GameText.GetText(spellData.DescStringIndex);
            this.EXT_SpellUseButton.isEnabled = isUse;
        }

        public void ClearSelectSpell()
        {
            this.EXT_SelectSpell.EXT_SpellSprite.spriteName = string.Empty;
            this.EXT_SelectSpell.EXT_TurnText.text = string.Empty;
            this.EXT_SelectSpell.EXT_LevelText.text = string.Empty;
            this.EXT_NeedMoneyLabel.text = string.Empty;
            this.EXT_SelectName.text = string.Empty;
            this.EXT_DescName.text = string.Empty;
            this.EXT_SpellUseButton.isEnabled = false;
        }
        #region Util
        /// <summary>
        /// Maps each spell type to a sprite name. Any type not listed here returns an empty string,
        /// which leaves the icon blank.
        /// </summary>
        private string getSpellIconNameByType(E_SpellType spellType)
        {
            switch (spellType)
            {
                case E_SpellType.ATTACK:
                    return "spell_02";

                case E_SpellType.DEFENSE:
                    return "spell_03";

                case E_SpellType.CRITICAL:
                    return "spell_06";

                case E_SpellType.HEAL:
                    return "spell_04";

                case E_SpellType.CLEANSE:
                    return "spell_05";
            }
            return string.Empty;
        }

        /// <summary>
        /// For example, 7 gives "LV. 7", the same format NotLearnSpell builds by concatenation.
        /// </summary>
        private string getLevelText(int level)
        {
            return string.Format("LV. {0}", level);
        }
        #endregion
    }
}
