/*
 * Server-to-client result for an egg lock request: its long id and whether it is locked now.
 */
namespace Share.Packet.StoC
{
	/// <summary>
	/// 알 잠금 결과
	/// </summary>
	public class InvenEggLock : IStoCPacket
	{
		public InvenEggLock()
		{
			this.EggID = 0;
			this.IsLock = false;
		}

		#region Field

		public long EggID       { get; set; }
		public bool IsLock      { get; set; }
		#endregion  //Field
	}
}
