namespace Share.Packet.StoC
{
	/// <summary>
	/// 스테이지 시작 결과 : 남은 행동력, 카라트, 결과를 보낼 때 쓰는 토큰
	/// </summary>
	public class StageStart : IStoCPacket
	{
		public StageStart ()
		{
			this.Token = string.Empty;
			this.StaminaCount = 0;
			this.CurrentCarat = 0;
		}

		#region Field

		public string Token				{ get; set; }
		public int StaminaCount				{ get; set; }
		public int CurrentCarat				{ get; set; }
		#endregion  //Field
	}
}
