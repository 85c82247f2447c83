using System.Collections.Generic;

namespace Share.Packet
{
	/// <summary>
	/// PvP 상대 유저 정보 : 계정, 랭크, 진형과 출전 드라덱스
	/// </summary>
	public class PvpMatchUserInfo
	{
		public PvpMatchUserInfo ()
		{
			this.NickName = string.Empty;
			this.ListDraderex = new List<Draderex>();
		}

		#region Field

		public int AccountID							{ get; set; }
		public string NickName						{ get; set; }
		public int UserRank							{ get; set; }
		public int PvpRank							{ get; set; }
		public int FormationType					{ get; set; }		// 진형 (TeamBatch 번호)
		public int FormationLevel					{ get; set; }
		public int LeaderSlotIndex					{ get; set; }
		public List<Draderex> ListDraderex			{ get; set; }
		#endregion  //Field
	}
}
