namespace Share.Packet.CtoS
{
	/// <summary>
	/// 무한대륙 정보 요청
	/// </summary>
	public class InfinityTowerInfo : ICtoSPacket
	{
		public InfinityTowerInfo()
		{
		}

		public override string Url()
		{
			return UrlCollection.InfinityTowerInfo;
		}
	}
}
