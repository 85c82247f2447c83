namespace Share.Packet.CtoS
{
	/// <summary>
	/// 튜토리얼 알 뽑기 요청 (뽑힌 드라덱스를 받는다)
	/// </summary>
	public class TutorialGacha : ICtoSPacket
	{
		public TutorialGacha()
		{
			this.DraderexIndex = 0;
			this.Level = 1;
		}

		public TutorialGacha(int _DraderexIndex, int _Level)
		{
			this.DraderexIndex = _DraderexIndex;
			this.Level = _Level;
		}

		#region Field

		public int DraderexIndex		{ get; set; }		// TutorialGacha.UnitID
		public int Level				{ get; set; }		// 받는 드라덱스의 레벨
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.TutorialGacha;
		}
	}
}
