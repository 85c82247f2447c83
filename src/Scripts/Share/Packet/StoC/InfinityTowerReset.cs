namespace Share.Packet.StoC
{
	/// <summary>
	/// 무한대륙 초기화 결과 : 초기화 횟수와 남은 카라트
	/// </summary>
	public class InfinityTowerReset : IStoCPacket
	{
		public InfinityTowerReset ()
		{
			this.ResetCount = 0;
			this.CurrentCarat = 0;
		}

		#region Field

		public int ResetCount						{ get; set; }
		public int CurrentCarat						{ get; set; }
		#endregion  //Field
	}
}
