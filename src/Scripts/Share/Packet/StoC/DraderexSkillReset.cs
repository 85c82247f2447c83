namespace Share.Packet.StoC
{
	/// <summary>
	/// 드라덱스 스킬 초기화 결과
	/// </summary>
	public class DraderexSkillReset : IStoCPacket
	{
		public DraderexSkillReset()
		{
			this.DraderexID = 0;
			this.Carat = 0;
		}

		#region Field

		public int DraderexID      { get; set; }
		public int Carat           { get; set; }		// 사용 후 보유 캐럿
		#endregion  //Field
	}
}
