/*
 * Tracks a set of request packets, each starting in WAIT. Callers add packets with AddRequest and
 * report each response with SetFinished. When no packet is left waiting, the group marks itself
 * finished, calls OnAllSuccess if none failed, then calls OnFinished with the counts. After that,
 * further reports are ignored. A group with no packets never finishes, because SetFinished returns
 * for any packet it does not hold.
 */
using System.Collections.Generic;

namespace Game.Network
{
	/// <summary>
	/// 여러 패킷을 한 묶음으로 보내고, 모든 응답이 끝나면 결과를 알려준다.
	/// </summary>
	public class NetworkRequestGroup
	{
		public delegate void delOnAllSuccess();
		public delegate void delOnFinished(int successCount, int failedCount);

		public enum E_RequestState
		{
			WAIT,
			SUCCESS,
			FAILED,
		}

		// 보낼 패킷과 그 응답 상태.
		private Dictionary<Share.Packet.ICtoSPacket, E_RequestState> m_requests = new Dictionary<Share.Packet.ICtoSPacket, E_RequestState>();
		private bool m_isFinished;

		public delOnAllSuccess OnAllSuccess;
		public delOnFinished OnFinished;

		public Dictionary<Share.Packet.ICtoSPacket, E_RequestState> Requests
		{
			get { return m_requests; }
		}

		public void AddRequest(Share.Packet.ICtoSPacket packet)
		{
			// Adding a packet that is already present keeps its current state.
			if (m_requests.ContainsKey(packet))
			{
				return;
			}

			m_requests.Add(packet, E_RequestState.WAIT);
		}

		/// <summary>
		/// 패킷 하나의 응답이 끝났다. 모두 끝나면 OnFinished, 모두 성공이면 OnAllSuccess.
		/// </summary>
		public void SetFinished(Share.Packet.ICtoSPacket packet, bool isSuccess)
		{
			if (m_isFinished || m_requests.ContainsKey(packet) == false)
			{
				return;
			}

			// A second report for the same packet is ignored, so it is never counted twice.
			if (m_requests[packet] != E_RequestState.WAIT)
			{
				return;
			}

			m_requests[packet] = isSuccess ? E_RequestState.SUCCESS : E_RequestState.FAILED;

			int successCount = 0;
			int failedCount = 0;
			foreach (var state in m_requests.Values)
			{
				if (state == E_RequestState.WAIT)
				{
					// Stops at the first waiting packet. For example, three packets with only two
					// reported stay unfinished and no callback runs.
					return;
				}

				if (state == E_RequestState.SUCCESS)
				{
					successCount++;
				}
				else
				{
					failedCount++;
				}
			}

			m_isFinished = true;

			// With 2 successes and 1 failure only OnFinished(2, 1) runs. With 3 successes
			// OnAllSuccess runs first, then OnFinished(3, 0).
			if (failedCount == 0 && OnAllSuccess != null)
			{
				OnAllSuccess();
			}

			if (OnFinished != null)
			{
				OnFinished(successCount, failedCount);
			}
		}
	}
}
