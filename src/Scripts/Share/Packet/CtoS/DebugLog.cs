namespace Share.Packet.CtoS
{
	/// <summary>
	/// 클라이언트 오류 로그 전송
	/// </summary>
	public class DebugLog : ICtoSPacket
	{
		public DebugLog()
		{
			PacketID = string.Empty;
			ClientVer = string.Empty;
			DeviceName = string.Empty;
			OsVer = string.Empty;
			ErrMessage = string.Empty;
		}

		public string PacketID			{ get; set; }		// 로그 종류 (패킷 Url 또는 태그)
		public string ClientVer			{ get; set; }
		public string DeviceName		{ get; set; }
		public string OsVer				{ get; set; }
		public string ErrMessage		{ get; set; }

		public override string Url()
		{
			return UrlCollection.DebugLog;
		}
	}
}
