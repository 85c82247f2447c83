namespace Share.Packet.CtoS
{
	/// <summary>
	/// PvP 대전 결과 : 시작 때 받은 토큰, 승리 여부
	/// </summary>
	public class PvPEnd : ICtoSPacket
	{
		public PvPEnd()
		{
			this.Token = string.Empty;
			this.IsWin = false;
		}

		public PvPEnd(string _Token, bool _IsWin)
		{
			Token = _Token;
			IsWin = _IsWin;
		}

		#region Field

		public string Token				{ get; set; }
		public bool IsWin				{ get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.PvPEnd;
		}
	}
}
