/*
 * Web popup that opens the ranking page; every lifecycle method defers to GUIWebPopUPBase, and
 * only the URL is supplied here.
 */
namespace Game.Lobby
{
	using UnityEngine;

	using Game.SceneUtility;
	using Game.GUI;
	using Game.User;

	public class GUIEventWebView : GUIWebPopUPBase
	{
		private const string mNorticeURL = "http://ranking.example/ranking/totalrank";

		public override void OnBegin()
		{
			base.OnBegin();
		}

		public override void OnUpdate()
		{
			base.OnUpdate();
		}

		public override void OnEnd()
		{
			base.OnEnd();
		}

		public override void Show()
		{
			base.Show();
		}

		public override void Hide()
		{
			base.Hide();
		}

		protected override string GetURL()
		{
			string at = GameLoginManager.GetUserToken();
			// Placeholder {3} is the account ID, so argument order differs from the query order;
			// the current local time, formatted as yyyyMMddHHmmss, goes in val.
			string strValue = string.Format("{0}?AccountID={3}&AT={1}&val={2}", mNorticeURL, at, System.DateTime.Now.ToString("yyyyMMddHHmmss"), TORROVEL.SingleMonoBehaviour<Network.Http>.Instance.AccountID);

			return strValue;
		}
	}
}
