/*
 * A game logic element whose begin, update and end hooks all do nothing.
 */
using Game.Table;
using Game.Values;

namespace Game.Battle
{
	public class GameSkillReserve : GameLogicIElement
	{
		public override void OnBegin()
		{
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
		}
	}
}
