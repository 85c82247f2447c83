namespace Share.Packet.CtoS
{
	/// <summary>
	/// 드라덱스 슬롯 확장 요청
	/// </summary>
	public class InvenAddDraderexSlot : ICtoSPacket
	{
		public InvenAddDraderexSlot()
		{
		}

		public override string Url()
		{
			return UrlCollection.InvenAddDraderexSlot;
		}
	}
}
