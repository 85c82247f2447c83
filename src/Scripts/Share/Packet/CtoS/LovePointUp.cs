namespace Share.Packet.CtoS
{
	/// <summary>
	/// 드라덱스 호감도 올리기 : 호감 아이템 하나를 써서
	/// </summary>
	public class LovePointUp : ICtoSPacket
	{
		public LovePointUp()
		{
			this.DraderexID = 0;
			this.ItemID = 0;
		}

		public LovePointUp(int _DraderexID, int _ItemID)
		{
			this.DraderexID = _DraderexID;
			this.ItemID = _ItemID;
		}

		#region Field

		public int DraderexID      { get; set; }
		public int ItemID          { get; set; }		// 쓰는 아이템 고유 번호
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.LovePointUp;
		}
	}
}
