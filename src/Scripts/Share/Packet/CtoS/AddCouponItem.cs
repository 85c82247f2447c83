namespace Share.Packet.CtoS
{
	/// <summary>
	/// 쿠폰 번호 입력 : 쿠폰 아이템 받기
	/// </summary>
	public class AddCouponItem : ICtoSPacket
	{
		public AddCouponItem()
		{
			this.CouponName = string.Empty;
		}

		public AddCouponItem(string _CouponName)
		{
			this.CouponName = _CouponName;
		}

		public string CouponName			{ get; set; }

		public override string Url()
		{
			return UrlCollection.AddCouponItem;
		}
	}
}
