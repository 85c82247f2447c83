namespace Share.Packet
{
	/// <summary>
	/// PvP 랭킹 한 줄 : 계정, 순위, 점수, 대표 드라덱스
	/// </summary>
	public class RankingInfo
	{
		public RankingInfo ()
		{
			this.NickName = string.Empty;
		}

		#region Field

		public int AccountID						{ get; set; }
		public string NickName						{ get; set; }
		public int PvpRank							{ get; set; }
		public int PvpPoint							{ get; set; }
		public int DraderexIndex					{ get; set; }		// 리더 드라덱스 (Unit 번호)
		#endregion  //Field
	}
}
