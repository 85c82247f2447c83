namespace Share.Packet.CtoS
{
	/// <summary>
	/// 도감 정보 요청
	/// </summary>
	public class CollectionInfo : ICtoSPacket
	{
		public CollectionInfo()
		{
		}

		public override string Url()
		{
			return UrlCollection.CollectionInfo;
		}
	}
}
