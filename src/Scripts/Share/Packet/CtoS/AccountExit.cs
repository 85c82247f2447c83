/*
 * Account withdrawal request that carries an access token and a reason. The parameterless
 * constructor leaves both as empty strings rather than null.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 계정 탈퇴(초기화) 신청
	/// </summary>
	public class AccountExit : ICtoSPacket
	{
		public AccountExit()
		{
			BDAccessToken = string.Empty;
			ExitReason = string.Empty;
		}

		public AccountExit(string _BDAccessToken, string _ExitReason)
		{
			BDAccessToken = _BDAccessToken;
			ExitReason = _ExitReason;
		}

		public string BDAccessToken		{ get; set; }
		public string ExitReason		{ get; set; }

		public override string Url()
		{
			return UrlCollection.AccountExit;
		}
	}
}
