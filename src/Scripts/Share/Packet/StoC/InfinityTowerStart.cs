namespace Share.Packet.StoC
{
	/// <summary>
	/// 무한대륙 층 시작 : 전투 결과를 보낼 때 쓰는 토큰
	/// </summary>
	public class InfinityTowerStart : IStoCPacket
	{
		public InfinityTowerStart ()
		{
			this.Token = string.Empty;
		}

		#region Field

		public string Token							{ get; set; }
		#endregion  //Field
	}
}
