/*
 * A lobby logic element whose begin, update and end hooks are empty.
 */
using UnityEngine;

namespace Game.Lobby
{
	public class Sample : GameLogicIElement
	{
		public Sample() {}

		public override void OnBegin() { }
		public override void OnUpdate() {}
		public override void OnEnd() { }
	}
}
