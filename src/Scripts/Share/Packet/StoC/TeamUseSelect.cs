namespace Share.Packet.StoC
{
	/// <summary>
	/// 출전 팀 선택 결과
	/// </summary>
	public class TeamUseSelect : IStoCPacket
	{
		public TeamUseSelect()
		{
			this.TeamIndex = 0;
		}

		#region Field

		public int TeamIndex      { get; set; }
		#endregion  //Field
	}
}
