namespace Share.Packet.StoC
{
	/// <summary>
	/// 드라덱스 스킬 레벨업 결과
	/// </summary>
	public class DraderexSkillUp : IStoCPacket
	{
		public DraderexSkillUp()
		{
			this.DraderexID = 0;
			this.SkillIndex = 0;
			this.SkillLevel = 0;
			this.Money = 0;
		}

		#region Field

		public int DraderexID      { get; set; }
		public int SkillIndex      { get; set; }		// 0 리더 스킬, 1/2 스킬
		public int SkillLevel      { get; set; }		// 올라간 레벨
		public int Money           { get; set; }		// 사용 후 보유 머니
		#endregion  //Field
	}
}
