namespace Share.Packet.CtoS
{
	/// <summary>
	/// 무한대륙 초기화 (카라트 사용)
	/// </summary>
	public class InfinityTowerReset : ICtoSPacket
	{
		public InfinityTowerReset()
		{
		}

		public override string Url()
		{
			return UrlCollection.InfinityTowerReset;
		}
	}
}
