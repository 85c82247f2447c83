/*
 * An empty transition for the INIT state that keeps every GameStateTrans default.
 */
using UnityEngine;

namespace Game
{
	internal class GameState_InitTrans : GameStateTrans
	{
		public GameState_InitTrans()
		{
		}
	}
}
