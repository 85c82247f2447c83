/*
 * Request to cancel a pending withdrawal, with an access token and a cancel reason. Both strings
 * start empty, not null, when no values are given.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 계정 탈퇴 신청 취소
	/// </summary>
	public class AccountExitCancel : ICtoSPacket
	{
		public AccountExitCancel()
		{
			BDAccessToken = string.Empty;
			CancelReason = string.Empty;
		}

		public AccountExitCancel(string _BDAccessToken, string _CancelReason)
		{
			BDAccessToken = _BDAccessToken;
			CancelReason = _CancelReason;
		}

		public string BDAccessToken		{ get; set; }
		public string CancelReason		{ get; set; }

		public override string Url()
		{
			return UrlCollection.AccountExitCancel;
		}
	}
}
