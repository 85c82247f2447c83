namespace Share.Packet.CtoS
{
	/// <summary>
	/// 푸시 알림 받기 해제 요청
	/// </summary>
	public class PushRemove : ICtoSPacket
	{
		public PushRemove()
		{
			this.DeviceId = string.Empty;
			this.DeviceType = 0;
		}

		public string DeviceId				{ get; set; }
		public int DeviceType				{ get; set; }		// 1 : 안드로이드

		public override string Url()
		{
			return UrlCollection.PushRemove;
		}
	}
}
