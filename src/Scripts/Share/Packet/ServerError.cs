/*
 * Reply with no fields of its own, so it keeps the base default E_Fail.
 */
namespace Share.Packet
{
	public class ServerError : IStoCPacket
	{
		public ServerError ()
		{
		}

	}
}
