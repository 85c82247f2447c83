namespace Share.Packet.CtoS
{
	/// <summary>
	/// 드라덱스 강화 : 재료 드라덱스 하나를 써서
	/// </summary>
	public class DraderexPowerUp : ICtoSPacket
	{
		public DraderexPowerUp()
		{
			this.DraderexID = 0;
			this.UseDraderexID = 0;
		}

		public DraderexPowerUp(int _DraderexID, int _UseDraderexID)
		{
			this.DraderexID = _DraderexID;
			this.UseDraderexID = _UseDraderexID;
		}

		#region Field

		public int DraderexID         { get; set; }
		public int UseDraderexID      { get; set; }		// 재료로 쓰는 드라덱스
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.DraderexPowerUp;
		}
	}
}
