/*
 * Reports a finished stage to the server; the token is filled in by the caller and this class does
 * not check it.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 스테이지 결과 : 스테이지, 시작 때 받은 토큰, 클리어 여부
	/// </summary>
	public class StageEnd : ICtoSPacket
	{
		/// <summary>
		/// Defaults describe no stage: index 0, an empty token and not cleared.
		/// </summary>
		public StageEnd()
		{
			this.StageIndex = 0;
			this.Token = string.Empty;
			this.IsClear = false;
		}

		public StageEnd(int _StageIndex, string _Token, bool _IsClear)
		{
			StageIndex = _StageIndex;
			Token = _Token;
			IsClear = _IsClear;
		}

		#region Field

		public int StageIndex				{ get; set; }
		public string Token				{ get; set; }
		public bool IsClear				{ get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.StageEnd;
		}
	}
}
