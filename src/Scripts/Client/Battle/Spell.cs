/*
 * Tracks turn-based cooldowns for each spell type and applies a readied spell's buff to all live
 * actors of one handler. OnBegin creates a cooldown entry for each spell type and sets up the
 * spell GUI; a spell the user has not learned shows its first rank and stays locked. Ready stores
 * the spell and returns its cost. Execute then applies the buff, restarts the cooldown and plays
 * the effect. NextTurn counts every unlocked cooldown down by one. Initialize must supply the
 * handler before Execute is called.
 */
using System.Collections.Generic;

using Game.Table;
using TORROVEL;

namespace Game.Battle
{
	public class Spell : GameLogicIElement
	{
		/// <summary>
		/// Cooldown state for one spell type: the turns left until it can be used, and whether it
		/// is usable at all.
		/// </summary>
		public class Turn
		{
			public int turn;
			public bool isExecute = true;
		}

		/// <summary>
		/// The cost Ready returns when the spell is locked or has no data for its level.
		/// </summary>
		public const int INVALID_COST = 0;

		private Handler m_handler;

		private Dictionary<E_SpellType, Turn> m_coolTurn = new Dictionary<E_SpellType, Turn>();

		private E_SpellType m_ready = E_SpellType.NONE;
		private E_SpellType m_selectType = E_SpellType.NONE;

		public E_SpellType ReadySpell
		{
			get 
			{
				return m_ready;
			}
		}

		public override void OnBegin()
		{
			GUISpell uiSpell = this.GetGUIElement<GUISpell>();

			Game.User.SpellTree spellTree = this.UserManager.Get<Game.User.SpellTree>();

			for (E_SpellType spellType = EnumIterator<E_SpellType>.First(); spellType != E_SpellType.NONE; spellType = EnumIterator<E_SpellType>.Next())
			{
				bool isSpellLocked = false;

				// Every spell type is keyed here, so Ready and canExecute depend on OnBegin having
				// run before them.
				m_coolTurn.Add(spellType, new Turn());

				Table.Spell spellData = spellTree.GetSpell(spellType);

				if (spellData == null)
				{
					// 이 레벨은 배우지 못했다.
					isSpellLocked = true;
					spellData = spellTree.GetFirstSpell(spellType);
				}

				uiSpell.SetInformation(spellData);

				if (isSpellLocked)
				{
					m_coolTurn[spellType].isExecute = false;
					m_coolTurn[spellType].turn = 0;
					uiSpell.NotLearnSpell(spellType, spellData.Rank);
				}
				else
				{
					m_coolTurn[spellType].isExecute = true;
					// A learned spell starts the battle on its full cooldown rather than ready to
					// use.
					m_coolTurn[spellType].turn = spellData.TurnCount;
					uiSpell.UpdateSpell(spellType, spellData.TurnCount);
				}
			}

			uiSpell.ClearSelectSpell();
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
		}

		public void Initialize(Handler handler)
		{
			m_handler = handler;
		}

		public void SelectSpell(E_SpellType spellType)
		{
			m_selectType = spellType;

			GUISpell uiSpell = this.GetGUIElement<GUISpell>();
			if (spellType == E_SpellType.NONE)
			{
				uiSpell.ClearSelectSpell();
			}
			else
			{
				Game.User.SpellTree spellTree = this.UserManager.Get<Game.User.SpellTree>();
				Game.Table.Spell spell = spellTree.GetSpell(spellType);
				if (spell == null)
				{
					return;
				}

				uiSpell.SetSelectSpell(spell, canExecute(spellType));
			}
		}

		public E_SpellType GetSelectSpell()
		{
			return m_selectType;
		}

		public int Ready(E_SpellType spellType)
		{
			// Only the lock flag is checked here; the remaining turn count is not.
			if(m_coolTurn[spellType].isExecute == false)
			{
				return INVALID_COST;
			}

			m_ready = spellType;

			Game.User.SpellTree spellTree = this.UserManager.Get<Game.User.SpellTree>();
			Table.Spell spell = spellTree.GetSpell(spellType);
			if(spell == null)
			{
				return INVALID_COST;
			}

			return spell.SpellCost;
		}

		public void Execute()
		{
			if(m_ready == E_SpellType.NONE)
			{
				return;
			}

			Game.User.SpellTree spellTree = this.UserManager.Get<Game.User.SpellTree>();
			Table.Spell spell = spellTree.GetSpell(m_ready);
			Table.Buff buffData = Game.Table.Manager.Get<Game.Table.Buff>(spell.BuffIndex);

			System.Action<Actor> action = delegate(Actor actor)
			{
				Buff buff = actor.GetElement<Buff>();
				buff.AddDynamic(buffData, spell.BuffLevel);
			};

			m_handler.ForeachLiveActors<Actor>(action);

			m_coolTurn[m_ready].turn = spell.TurnCount;

			GUISpell uiSpell = this.GetGUIElement<GUISpell>();
			uiSpell.UpdateSpell(m_ready, spell.TurnCount);

			m_ready = E_SpellType.NONE;

			RenderSpell renderSpell = RenderManager.Get<RenderSpell>();
			renderSpell.Play(spell.EffectPath, spell.EffectName);
		}

		public void NextTurn()
		{
			GUISpell uiSpell = this.GetGUIElement<GUISpell>();

			foreach (KeyValuePair<E_SpellType, Turn> pair in m_coolTurn)
			{
				if (pair.Value.isExecute == false)
				{
					// 이 스펠은 잠금되어 있습니다.
					continue;
				}

				// The count can go below zero. canExecute treats any value at or under zero as
				// ready, so a TurnCount of 3 becomes usable after three calls.
				pair.Value.turn--;

				uiSpell.UpdateSpell(pair.Key, pair.Value.turn);
			}
		}

		private bool canExecute(E_SpellType spellType)
		{
			Turn turn = m_coolTurn[spellType];
			return turn.turn <= 0 ? true : false;
		}
	}
}
