namespace Share.Packet.CtoS
{
	/// <summary>
	/// PvP 시즌 보상 수령
	/// </summary>
	public class PvPReward : ICtoSPacket
	{
		public PvPReward()
		{
		}

		public override string Url()
		{
			return UrlCollection.PvPReward;
		}
	}
}
