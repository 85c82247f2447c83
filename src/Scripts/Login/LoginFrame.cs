using UnityEngine;
using Game.Network;

namespace Game.Login
{
	/// <summary>
	/// 로그인 씬의 루트. 튜토리얼을 시작하는 새 유저가 오는 씬 (TutorialFunctions.GotoScene).
	/// </summary>
	public class LoginFrame : SceneBase
	{
		public override void OnAwake()
		{
			IsInLobby = false;

			if (!Initializer.IsInitialized)
				Initializer.Begin();

			Http.Instance.SetSendErrActionDelegate(OnHttpErrorAction);
		}

		public static string OnHttpErrorAction(string msg)
		{
			return "LoginFrame";
		}
	}
}
