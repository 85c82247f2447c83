using System.Collections.Generic;

namespace Share.Packet.CtoS
{
	/// <summary>
	/// 드라덱스 합성 : 경험치를 받을 대상과 재료 드라덱스들
	/// </summary>
	public class MixDraderex : ICtoSPacket
	{
		public MixDraderex()
		{
			this.DraderexID = 0;
			this.UseDraderexID = new List<int>();
		}

		public MixDraderex(int _DraderexID, List<int> _UseDraderexID)
		{
			this.DraderexID = _DraderexID;
			this.UseDraderexID = _UseDraderexID;
		}

		#region Field

		public int DraderexID         { get; set; }
		public List<int> UseDraderexID { get; set; }		// 재료로 쓰는 드라덱스
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.MixDraderex;
		}
	}
}
