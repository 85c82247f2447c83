namespace Share.Packet.StoC
{
	/// <summary>
	/// PvP 대전 결과 : 얻은(잃은) 점수, 결과 후의 점수와 전적
	/// </summary>
	public class PvPEnd : IStoCPacket
	{
		public PvPEnd ()
		{
			this.RewardPvpPoint = 0;
			this.PvpPoint = 0;
			this.WinCount = 0;
			this.LoseCount = 0;
		}

		#region Field

		public int RewardPvpPoint				{ get; set; }		// 이번 대전으로 얻은 점수
		public int PvpPoint				{ get; set; }		// 결과 후 점수
		public int WinCount				{ get; set; }
		public int LoseCount				{ get; set; }
		#endregion  //Field
	}
}
