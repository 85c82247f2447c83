namespace Share.Packet.CtoS
{
	/// <summary>
	/// 알 뽑기 구매 요청
	/// </summary>
	public class PurchaseGacha : ICtoSPacket
	{
		public PurchaseGacha()
		{
			this.GachaGroupID = 0;
		}

		public PurchaseGacha(int _GachaGroupID)
		{
			this.GachaGroupID = _GachaGroupID;
		}

		public int GachaGroupID				{ get; set; }		// GachaGroup 그룹 번호

		public override string Url()
		{
			return UrlCollection.PurchaseGacha;
		}
	}
}
