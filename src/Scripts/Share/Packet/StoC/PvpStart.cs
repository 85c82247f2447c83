namespace Share.Packet.StoC
{
	/// <summary>
	/// PvP 대전 시작 : 상대와 결과를 보낼 때 쓰는 토큰, 남은 행동력
	/// </summary>
	public class PvpStart : IStoCPacket
	{
		public PvpStart ()
		{
			this.matchUserInfo = new PvpMatchUserInfo();
			this.Token = string.Empty;
			this.StaminaCount = 0;
			this.CurrentCarat = 0;
			this.Money = 0;
		}

		#region Field

		public PvpMatchUserInfo matchUserInfo				{ get; set; }
		public string Token				{ get; set; }
		public int StaminaCount				{ get; set; }
		public int CurrentCarat				{ get; set; }
		public int Money				{ get; set; }
		#endregion  //Field
	}
}
