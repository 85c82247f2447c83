using System;

namespace Game.Network
{
	/// <summary>
	/// Url 하나의 수신 처리 : 받은 json 을 패킷으로 읽어 콜백을 부른다.
	/// </summary>
	public abstract class ___IHttpReceiveAction
	{
		// 패킷 처리 후 UI 갱신용.
		public Action CallbackUI;

		/// <summary>
		/// Each subclass reads json into its own packet type.
		/// </summary>
		public abstract void Process(string json);
	}
}
