using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// PvP 내 순위 주변 랭킹
	/// </summary>
	public class PvPMyRanking : IStoCPacket
	{
		public PvPMyRanking ()
		{
			this.rankingList = new List<RankingInfo>();
		}

		#region Field

		public List<RankingInfo> rankingList				{ get; set; }
		#endregion  //Field
	}
}
