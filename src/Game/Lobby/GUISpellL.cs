/*
 * Spell tree screen in which each GUISpellItemL shows a current and a next level, and an info
 * panel describes the chosen spell. OnBegin hides the panel, wires both buttons of every item to
 * GUISpellEventsL.OnClickSpell, and indexes the items by spell type in m_spellTree. SetSpell,
 * NotLearnSpell and LevelMaxSpell look items up by type and write level labels through SetText.
 * UpdateInformation fills the shared panel.
 */
using System.Collections.Generic;

using Game.Table;
using Game.User;
using TORROVEL;
using UnityEngine;

namespace Game.Lobby
{
	public class GUISpellL : GameGUIIElement
	{
		/// <summary>
		/// Sentinels for SetText. NOT_LEARN as prev shows text 70144, and MAX_LEVEL (0) as next
		/// shows text 709, so a next level of 0 always appears as text 709.
		/// </summary>
		public const int NOT_LEARN = -1;
		public const int MAX_LEVEL = 0;

		public GUISpellItemL[] EXT_SpellItems;
		public UILabel EXT_EnergeName;
		public UILabel EXT_EnergeDesc;
		public UILabel EXT_NextLevel;
		public UISprite EXT_EnergeSprite;

		private Dictionary<E_SpellType, GUISpellItemL> m_spellTree = new Dictionary<E_SpellType, GUISpellItemL>();

		public override void OnBegin()
		{
			transform.localPosition = Vector3.zero;
			Hide();

			GUISpellEventsL eventComponent = GetComponent<GUISpellEventsL>();

			foreach (GUISpellItemL spellItem in EXT_SpellItems)
			{
				spellItem.EXT_PrevButton.onClick.Add(new EventDelegate(eventComponent.OnClickSpell));
				spellItem.EXT_NextButton.onClick.Add(new EventDelegate(eventComponent.OnClickSpell));
				// Dictionary.Add throws on a duplicate spell type, so each item needs a distinct
				// EXT_SpellType. A GUISpellEventsL component must be on this object for the button
				// wiring.
				m_spellTree.Add(spellItem.EXT_SpellType, spellItem);
			}
		}

		public override void OnUpdate() {}
		public override void OnEnd() {}

		public void SetSpell(E_SpellType spellType, Table.Spell spellData, Spell nextData)
		{
			// The indexer throws KeyNotFoundException for a spell type that has no item.
			GUISpellItemL spellItem = m_spellTree[spellType];
			SetText(spellItem, spellData.SpellLevel, nextData.SpellLevel);
		}

		public void NotLearnSpell(E_SpellType spellType, Spell firstData)
		{
			GUISpellItemL spellItem = m_spellTree[spellType];
			SetText(spellItem, NOT_LEARN, firstData.SpellLevel);
		}

		public void LevelMaxSpell(E_SpellType spellType, Spell spellData)
		{
			GUISpellItemL spellItem = m_spellTree[spellType];
			SetText(spellItem, spellData.SpellLevel, MAX_LEVEL);
		}

		public void UpdateInformation(Table.Spell spellData, Table.Spell nextData)
		{
			GUISpellItemL spellItem = null;

			// A null spellData means the panel describes nextData and shows its Rank through text
			// 70269, so nextData must not be null in that case.
			if (spellData == null)
			{
				spellItem = m_spellTree[nextData.SpellType];
				EXT_EnergeName.text = GameText.GetText(nextData.NameStringIndex);
				EXT_EnergeDesc.text = GameText.GetText(nextData.DescStringIndex);
				EXT_NextLevel.text = GameText.GetText(70269, nextData.Rank);
			}
			else
			{
				spellItem = m_spellTree[spellData.SpellType];
				EXT_EnergeName.text = GameText.GetText(spellData.NameStringIndex);
				EXT_EnergeDesc.text = GameText.GetText(spellData.DescStringIndex);

				string curStr = string.Empty;
				string nextStr = string.Empty;

				// With no nextData, both level slots show text 709. Otherwise, e.g. level 3 with
				// next rank 4, "3" and "4" are passed to text 70270.
				if (nextData == null)
				{
					curStr = GameText.GetText(709);
					nextStr = GameText.GetText(709);
				}
				else
				{
					curStr = spellData.SpellLevel.ToString();
					nextStr = nextData.Rank.ToString();
				}

				EXT_NextLevel.text = GameText.GetText(70270, curStr, nextStr);
			}
			// The icon comes from the item that matched the shown spell's type.
			EXT_EnergeSprite.spriteName = spellItem.EXT_SpellSpriteName;
		}

		public void ClearInformation()
		{
			EXT_EnergeName.text = string.Empty;
			EXT_EnergeDesc.text = string.Empty;
			EXT_NextLevel.text = string.Empty;
			EXT_EnergeSprite.spriteName = string.Empty;
		}

		private void SetText(GUISpellItemL spellItem, int prev, int next)
		{
			UILabel prevLevel = spellItem.EXT_PrevLevel;
			if (prev == NOT_LEARN)
			{
				prevLevel.text = GameText.GetText(70144);
			}
			else
			{
				prevLevel.text = prev.ToString();
			}

			UILabel nextLevel = spellItem.EXT_NextLevel;
			if (next == MAX_LEVEL)
			{
				nextLevel.text = GameText.GetText(709);
			}
			else
			{
				nextLevel.text = next.ToString();
			}
		}

	}
}
