namespace Share.Packet.StoC
{
	/// <summary>
	/// PvP 시즌 보상 수령 결과 : 받은 카라트
	/// </summary>
	public class PvPReward : IStoCPacket
	{
		public PvPReward ()
		{
			this.CurrentCarat = 0;
		}

		#region Field

		public int CurrentCarat				{ get; set; }
		#endregion  //Field
	}
}
