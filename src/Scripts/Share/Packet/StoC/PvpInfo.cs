namespace Share.Packet.StoC
{
	/// <summary>
	/// PvP 정보 : 점수, 순위, 전적, 시즌 시간, 보상 수령 여부
	/// </summary>
	public class PvpInfo : IStoCPacket
	{
		public PvpInfo ()
		{
			this.PvpPoint = 0;
			this.PvpRank = -1;
			this.WinCount = 0;
			this.LoseCount = 0;
			this.IsTakenReward = false;
			this.SeasonEndTime = System.DateTime.MinValue;
			this.NextSeasonStartTime = System.DateTime.MinValue;
		}

		#region Field

		public int PvpPoint				{ get; set; }
		public int PvpRank				{ get; set; }		// -1 이면 순위 없음
		public int WinCount				{ get; set; }
		public int LoseCount				{ get; set; }
		public bool IsTakenReward				{ get; set; }
		public System.DateTime SeasonEndTime				{ get; set; }
		public System.DateTime NextSeasonStartTime				{ get; set; }
		#endregion  //Field
	}
}
