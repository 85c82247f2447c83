/*
 * Lock or unlock request for one egg by EggID. IsLock true locks it, and the default is false.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 알 잠금 설정/해제
	/// </summary>
	public class InvenEggLock : ICtoSPacket
	{
		public InvenEggLock()
		{
			this.EggID = 0;
			this.IsLock = false;
		}

		public InvenEggLock(int _EggID, bool _IsLock)
		{
			this.EggID = _EggID;
			this.IsLock = _IsLock;
		}

		#region Field

		public int EggID        { get; set; }
		public bool IsLock      { get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.InvenEggLock;
		}
	}
}
