/*
 * Carries the top PvP rankings; the constructor starts the list empty, so by default it is never
 * null.
 */
using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// PvP 상위 랭킹
	/// </summary>
	public class PvPTopRanking : IStoCPacket
	{
		public PvPTopRanking ()
		{
			this.rankingList = new List<RankingInfo>();
		}

		#region Field

		public List<RankingInfo> rankingList				{ get; set; }
		#endregion  //Field
	}
}
