/*
 * Lock or unlock request for one draderex. IsLock true asks for the lock, and the parameterless
 * constructor defaults to unlock on draderex 0.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 드라덱스 잠금 설정/해제
	/// </summary>
	public class InvenDraderexLock : ICtoSPacket
	{
		public InvenDraderexLock()
		{
			this.DraderexID = 0;
			this.IsLock = false;
		}

		public InvenDraderexLock(int _DraderexID, bool _IsLock)
		{
			this.DraderexID = _DraderexID;
			this.IsLock = _IsLock;
		}

		#region Field

		public int DraderexID      { get; set; }
		public bool IsLock         { get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.InvenDraderexLock;
		}
	}
}
