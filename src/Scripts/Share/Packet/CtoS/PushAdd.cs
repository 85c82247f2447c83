namespace Share.Packet.CtoS
{
	/// <summary>
	/// 푸시 알림 받기 등록 요청
	/// </summary>
	public class PushAdd : ICtoSPacket
	{
		public PushAdd()
		{
			this.PushId = string.Empty;
			this.DeviceId = string.Empty;
			this.DeviceType = 0;
		}

		public string PushId				{ get; set; }		// GCM 등록 번호
		public string DeviceId				{ get; set; }
		public int DeviceType				{ get; set; }		// 1 : 안드로이드

		public override string Url()
		{
			return UrlCollection.PushAdd;
		}
	}
}
