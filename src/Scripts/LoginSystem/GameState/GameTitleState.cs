#define UNITY_5

using UnityEngine;


#if UNITY_MINI
using Shared; 
#else
using Share;  
#endif

using Game;
using Game.Title;

public class GameTitleState : GameState 
{
	private GameTitleState ()
	{
		ObjectName = "Resources/GUI/Title/GUITitle";
		StateID    = GameStateID.Title;
	}
			
	public override void Enter()
	{
		SetUIPrefabs<GUIMainTitle> ();
		MyElement.Show();
	}
}
