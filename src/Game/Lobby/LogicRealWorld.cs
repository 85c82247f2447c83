/*
 * A lobby logic element whose unit update, hide, show and lifecycle methods do nothing.
 */
using UnityEngine;
using Game.SceneUtility;

namespace Game.Lobby
{
	public class RealWorld : GameLogicIElement
	{
		public RealWorld() {}

		public void UpdateUnit() {}

		public void AllHide() {}
		public void AllShow() {}

		public override void OnBegin() { }
		public override void OnUpdate() {}
		public override void OnEnd() { }
	}
}
