namespace Share.Packet.StoC
{
	/// <summary>
	/// 현금 상품 결제 전에 서버가 발급한 결제 식별값(payload)
	/// </summary>
	public class RequestPayload : IStoCPacket
	{
		public RequestPayload()
		{
			this.Payload = string.Empty;
		}

		public string Payload				{ get; set; }
	}
}
