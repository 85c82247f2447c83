/*
 * Server-to-client result of a draderex lock request, giving its id and the resulting lock state.
 */
namespace Share.Packet.StoC
{
	/// <summary>
	/// 드라덱스 잠금 결과
	/// </summary>
	public class InvenDraderexLock : IStoCPacket
	{
		public InvenDraderexLock()
		{
			this.DraderexID = 0;
			this.IsLock = false;
		}

		#region Field

		public int DraderexID      { get; set; }
		public bool IsLock         { get; set; }
		#endregion  //Field
	}
}
