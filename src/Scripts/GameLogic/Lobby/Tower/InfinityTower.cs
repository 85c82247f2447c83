/*
 * Game logic element whose lifecycle hooks and Show method all have empty bodies, so calls do
 * nothing.
 */
using UnityEngine;
using SampleClassLibrary;
using Game.Table;

namespace Game.Lobby
{
	public class InfinityTower : GameLogicIElement
	{
		public InfinityTower() : base()
		{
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

		public void Show()
		{
		}
	}
}
