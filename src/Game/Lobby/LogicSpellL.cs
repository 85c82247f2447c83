/*
 * Fills the spell panel with one entry per spell type, clearing the detail view first when the
 * panel opens. Each type falls into one of three cases: not learned, where the first spell of that
 * type is shown; at maximum rank, where NextRank is 0; or learnable, where the current spell is
 * shown with the table row for its next rank. UpdateInformation applies the same split to the
 * detail view of a single type.
 */
using System.Linq;
using Game.GUI;

namespace Game.Lobby
{
	public class SpellL : GameLogicIElement
	{
		public SpellL() {}

		public override void OnBegin() 
		{
			ClearInformation();
			UpdateSpell();
		}

		public override void OnUpdate() {}
		public override void OnEnd() {}

		public void UpdateSpell()
		{
			var player = UserManager.Get<Game.User.SpellTree>();

			var spellGui = GetGUIElement<GUISpellL>(-1, string.Empty);

			// NONE ends the loop, so it is never shown as an entry.
			for (var spellType = EnumIterator<E_SpellType>.First();
				 spellType != E_SpellType.NONE;
				 spellType = EnumIterator<E_SpellType>.Next())
			{
				var spellData = player.GetSpell(spellType);

				// A null result means the player has not learned this type yet.
				if (spellData == null)
				{
					spellData = player.GetFirstSpell(spellType);
					spellGui.NotLearnSpell(spellType, spellData);
				}
				else if (spellData.NextRank == 0)
				{
					spellGui.LevelMaxSpell(spellType, spellData);
				}
				else
				{
					var nextSpell = Game.Table.Manager.Get<Game.Table.Spell>(spellData.NextRank);

					spellGui.SetSpell(spellType, spellData, nextSpell);
				}
			}
		}

		public void ClearInformation()
		{
			var spellGui = GetGUIElement<GUISpellL>(-1, string.Empty);
			spellGui.ClearInformation();
		}

		public void UpdateInformation(E_SpellType spellType)
		{
			var spellGui = GetGUIElement<GUISpellL>(-1, string.Empty);

			var player = UserManager.Get<Game.User.SpellTree>();

			var spell = player.GetSpell(spellType);
			if (spell == null)
			{
				spell = player.GetFirstSpell(spellType);
				// An unlearned spell is passed as a null current spell, with the first spell as
				// the next one.
				spellGui.UpdateInformation(null, spell);
			}
			else
			{
				spellGui.UpdateInformation(spell, Game.Table.Manager.Get<Game.Table.Spell>(spell.NextRank));
			}
		}

		Game.Table.Buff getBuffDataBySpell(Game.Table.Spell spellData)
		{
			// Looks up the buff table row named by the spell's buff index.
			return Game.Table.Manager.Get<Game.Table.Buff>(spellData.BuffIndex);
		}
	}
}
