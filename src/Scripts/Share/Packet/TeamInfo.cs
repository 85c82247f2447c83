/*
 * Holds one saved team: its id, index, formation and leader slot, plus a slot-to-Draderex map that
 * starts empty rather than null, so callers can look up slots directly.
 */
using System.Collections.Generic;

namespace Share.Packet
{
	/// <summary>
	/// 팀 편성 정보
	/// </summary>
	public class TeamInfo
	{
		public TeamInfo ()
		{
			this.TeamID = 0;
			this.TeamIndex = 0;
			this.BatchIndex = 0;
			this.LeaderSlotIndex = 0;
			this.DictionarySlotDraderex = new Dictionary<int, int>();
		}

		#region Field

		public long TeamID							{ get; set; }
		public int TeamIndex						{ get; set; }
		public long BatchIndex						{ get; set; }		// 진형
		public int LeaderSlotIndex					{ get; set; }
		public Dictionary<int, int> DictionarySlotDraderex	{ get; set; }	// 슬롯 -> 드라덱스
		#endregion  //Field

	}
}
