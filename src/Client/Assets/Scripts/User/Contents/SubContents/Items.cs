/*
 * Empty IContents whose registration and fixed-update hooks do nothing.
 */
using UnityEngine;

namespace Game.User
{
	public class Items : IContents
	{
		public Items()
		{
			
		}			
			
		public override void OnRegist()
		{}

		public override void OnFixedUpdate()
		{}
	}
}
