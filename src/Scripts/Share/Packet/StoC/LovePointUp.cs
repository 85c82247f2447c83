namespace Share.Packet.StoC
{
	/// <summary>
	/// 호감도 올리기 결과
	/// </summary>
	public class LovePointUp : IStoCPacket
	{
		public LovePointUp()
		{
			this.DraderexID = 0;
			this.ItemID = 0;
			this.LovePoint = 0;
		}

		#region Field

		public int DraderexID      { get; set; }
		public int ItemID          { get; set; }		// 사용해서 사라진 아이템
		public int LovePoint       { get; set; }		// 올린 후 호감도
		#endregion  //Field
	}
}
