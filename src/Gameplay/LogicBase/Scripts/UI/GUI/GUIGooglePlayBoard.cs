namespace Game.Lobby
{
	using System.Runtime.CompilerServices;
	using UnityEngine;
	using Game.GooglePlay;
	using Game.SceneUtility;
	using Game.Table;

	/// <summary>
	/// 구글 플레이 업적, 리더보드 창
	/// </summary>
	public class GUIGooglePlayBoard : GameGUIIElement
	{
		public GUIGooglePlayBoard()
		{

		}

		#region 상속된 메서드들
		public override void OnBegin()
		{
			base.gameObject.transform.position = Vector3.zero;

			this.Hide();
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
		}
		#endregion

		/// <summary>
		/// 화면 보여주기
		/// </summary>
		public override void Show()
		{
			base.Show();
		}

		/// <summary>
		/// 화면 가려주기 
		/// </summary>
		public override void Hide()
		{
			base.Hide();
		}

		/// <summary>
		/// 리더보드 창 보여주기
		/// </summary>
		public void OnClickGoogleLeaderboard()
		{
			this.Hide();
			GooglePlayServices.ShowLeaderBoard();
		}

		/// <summary>
		/// 업적 보여주기
		/// </summary>
		public void OnClickGoogleAchievements()
		{
			this.Hide();
			GooglePlayServices.ShowAchievementBoard();
		}
	}
}
