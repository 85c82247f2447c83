/*
 * Deserializes the received json into T and keeps it as CurrentPacket. It then calls the typed
 * Callback and afterward CallbackUI, each only when it is set.
 */
using System;

namespace Game.Network
{
	public class ___HttpReceiveAction<T> : ___IHttpReceiveAction
	{
		public Action<T> Callback;

		// 마지막으로 받은 패킷.
		public T CurrentPacket;

		public override void Process(string json)
		{
			T packet = GameUtil.JsonDeserialize<T>(json);
			CurrentPacket = packet;

			if (Callback != null)
			{
				Callback(packet);
			}

			if (CallbackUI != null)
			{
				CallbackUI();
			}
		}
	}
}
