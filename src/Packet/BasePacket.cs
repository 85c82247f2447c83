/*
 * Minimal concrete request whose Url returns an empty string.
 */
namespace Share.Packet
{
	public class BasePacket : ICtoSPacket
	{
		public BasePacket ()
		{
		}

		public override string Url ()
		{
			return string.Empty;
		}

	}
}
