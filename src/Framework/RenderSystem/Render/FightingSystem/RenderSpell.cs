/*
 * Plays a spell's visual effect, given by asset path and name, through the effect manager at the
 * fixed EXT_Position.
 */
using UnityEngine;

using Table = Game.Table;

namespace Game.Battle
{
	public class RenderSpell : GameRenderIElement
	{
		public Vector3 EXT_Position = Vector3.zero;

		public void Play(string path, string name)
		{
			IManager<Effect.Manager>.Instance.Play(path, name, EXT_Position);
		}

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
