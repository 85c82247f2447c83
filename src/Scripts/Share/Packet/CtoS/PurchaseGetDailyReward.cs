namespace Share.Packet.CtoS
{
	/// <summary>
	/// 구매한 기간제 패키지(정기 구독)의 오늘 보상 받기 요청
	/// </summary>
	public class PurchaseGetDailyReward : ICtoSPacket
	{
		public PurchaseGetDailyReward()
		{
		}

		public override string Url()
		{
			return UrlCollection.PurchaseGetDailyReward;
		}
	}
}
