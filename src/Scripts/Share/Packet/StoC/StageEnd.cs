namespace Share.Packet.StoC
{
	/// <summary>
	/// 스테이지 결과 : 얻은 골드와 경험치, 결과 후의 골드, 랭크, 경험치
	/// </summary>
	public class StageEnd : IStoCPacket
	{
		public StageEnd ()
		{
			this.GetMoney = 0;
			this.GetExp = 0;
			this.Money = 0;
			this.Rank = 0;
			this.Exp = 0;
		}

		#region Field

		public int GetMoney				{ get; set; }
		public int GetExp				{ get; set; }
		public int Money				{ get; set; }		// 결과 후 가진 골드
		public int Rank				{ get; set; }		// 결과 후 랭크
		public int Exp				{ get; set; }		// 결과 후 경험치
		#endregion  //Field
	}
}
