/*
 * A transition for the LOADING state that defers entirely to GameStateTrans.CheckTransition and
 * adds no conditions of its own.
 */
using Game.Battle;
using Game.GUI;

using UnityEngine;



namespace Game
{
	internal class GameState_LoadingTrans : GameStateTrans
	{


		public GameState_LoadingTrans()
		{
		}
		
		public override void CheckTransition(FSM.State currentState, ref int nextState)
		{
			base.CheckTransition(currentState, ref nextState);
		}
	}
}
