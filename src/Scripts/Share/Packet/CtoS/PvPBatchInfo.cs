namespace Share.Packet.CtoS
{
	/// <summary>
	/// PvP 다른 유저의 출전 정보 요청
	/// </summary>
	public class PvPBatchInfo : ICtoSPacket
	{
		public PvPBatchInfo()
		{
			this.ViewAccountID = 0;
		}

		#region Field

		public int ViewAccountID				{ get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.PvPBatchInfo;
		}
	}
}
