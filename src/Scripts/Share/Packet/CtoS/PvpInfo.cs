namespace Share.Packet.CtoS
{
	/// <summary>
	/// PvP 정보 요청
	/// </summary>
	public class PvpInfo : ICtoSPacket
	{
		public PvpInfo()
		{
		}

		public override string Url()
		{
			return UrlCollection.PvPInfo;
		}
	}
}
