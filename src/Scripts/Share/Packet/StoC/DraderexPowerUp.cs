namespace Share.Packet.StoC
{
	/// <summary>
	/// 드라덱스 강화 결과
	/// </summary>
	public class DraderexPowerUp : IStoCPacket
	{
		public DraderexPowerUp()
		{
			this.DraderexID = 0;
			this.UseDraderexID = 0;
			this.PowerUp = 0;
			this.Money = 0;
		}

		#region Field

		public int DraderexID         { get; set; }
		public int UseDraderexID      { get; set; }		// 재료로 사라진 드라덱스
		public int PowerUp            { get; set; }		// 강화 후 단계
		public int Money              { get; set; }		// 사용 후 보유 머니
		#endregion  //Field
	}
}
