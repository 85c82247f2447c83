namespace Share.Packet.CtoS
{
	/// <summary>
	/// 보유 아이템 목록 요청
	/// </summary>
	public class InvenGetItems : ICtoSPacket
	{
		public InvenGetItems()
		{
		}

		public override string Url()
		{
			return UrlCollection.InvenGetItems;
		}
	}
}
