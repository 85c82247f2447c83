namespace Share.Packet.StoC
{
	/// <summary>
	/// PvP 다른 유저의 출전 정보
	/// </summary>
	public class PvPBatchInfo : IStoCPacket
	{
		public PvPBatchInfo ()
		{
			this.matchUserInfo = new PvpMatchUserInfo();
		}

		#region Field

		public PvpMatchUserInfo matchUserInfo				{ get; set; }
		#endregion  //Field
	}
}
