namespace Share.Packet
{
	/// <summary>
	/// 무한대륙 드라덱스의 남은 체력
	/// </summary>
	public class InfinityTowerDraderexHpInfo
	{
		public InfinityTowerDraderexHpInfo ()
		{
			this.DraderexID = 0;
			this.HP = 0;
		}

		#region Field

		public long DraderexID						{ get; set; }
		public int HP								{ get; set; }		// 누적 피해 비율
		#endregion  //Field

	}
}
