namespace Game.Network
{
	/// <summary>
	/// 패킷 암호화 키 (TitleFrame 이 씬의 pk32, pki16 오브젝트 이름에서 읽어 넣는다)
	/// </summary>
	public static class Secret
	{
		/// <summary>
		/// Both stay null until they are filled, so anything that encrypts must run after that.
		/// </summary>
		public static byte[] Key32 = null;		// AES-256 키 (32 byte)
		public static byte[] IV16 = null;		// IV (16 byte)
	}
}
