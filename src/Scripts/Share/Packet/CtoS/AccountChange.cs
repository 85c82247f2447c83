namespace Share.Packet.CtoS
{
	/// <summary>
	/// 게스트 계정을 다른 로그인 방식(구글, 페이스북, 잘리비아)의 계정으로 바꾼다
	/// </summary>
	public class AccountChange : ICtoSPacket
	{
		public AccountChange()
		{
			AccountType = 0;
			USN = string.Empty;
		}

		public AccountChange(int _AccountType, string _USN)
		{
			AccountType = _AccountType;
			USN = _USN;
		}

		public int AccountType			{ get; set; }		// Const_Login.E_LoginType
		public string USN				{ get; set; }

		public override string Url()
		{
			return UrlCollection.AccountChange;
		}
	}
}
