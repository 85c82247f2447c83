using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 드라덱스 합성 결과
	/// </summary>
	public class MixDraderex : IStoCPacket
	{
		public MixDraderex()
		{
			this.DraderexID = 0;
			this.Level = 1;
			this.Experience = 0;
			this.UseDraderexID = new List<int>();
			this.Money = 0;
		}

		#region Field

		public int DraderexID         { get; set; }
		public int Level              { get; set; }		// 합성 후 레벨
		public int Experience         { get; set; }		// 합성 후 경험치
		public List<int> UseDraderexID { get; set; }		// 재료로 사라진 드라덱스
		public int Money              { get; set; }		// 사용 후 보유 머니
		#endregion  //Field
	}
}
