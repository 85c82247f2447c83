/*
 * Spell button handlers. OnSelectSpell reads the spell type from the clicked button and selects it
 * in the Spell logic. OnClickSpell calls Ready on the current selection, and OnClose does nothing.
 */
using Game.GUI;
using Game.Relation;
using TORROVEL;

namespace Game.Battle
{
	public class GUISpellEvents : UnityEngine.MonoBehaviour
	{
		public GUISpellEvents()
		{
		}

		public void OnSelectSpell()
		{
			// UIButton.current is the NGUI button whose event is being handled, so this handler
			// must be wired to a button carrying a GUISpellButton.
			GUISpellButton component = UIButton.current.GetComponent<GUISpellButton>();
			IManager<LogicManager>.Instance.Get<Spell>().SelectSpell(component.EXT_SpellType);
		}

		public void OnClickSpell()
		{
			Spell spell = IManager<LogicManager>.Instance.Get<Spell>();
			E_SpellType selectSpell = spell.GetSelectSpell();
			int num = spell.Ready(selectSpell);
			if (num == 0)
			{
				return;
			}
		}

		public void OnClose()
		{
		}
	}
}
