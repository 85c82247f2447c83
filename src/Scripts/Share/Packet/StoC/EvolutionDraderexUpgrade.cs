using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 드라덱스 진화 결과
	/// </summary>
	public class EvolutionDraderexUpgrade : IStoCPacket
	{
		public EvolutionDraderexUpgrade()
		{
			this.DraderexID = 0;
			this.DraderexIndex = 0;
			this.Level = 1;
			this.UseDraderexID = new List<int>();
			this.Money = 0;
		}

		#region Field

		public int DraderexID         { get; set; }
		public int DraderexIndex      { get; set; }		// 진화 후 드라덱스 인덱스
		public int Level              { get; set; }		// 진화 후 레벨
		public List<int> UseDraderexID { get; set; }		// 재료로 사라진 드라덱스
		public int Money              { get; set; }		// 사용 후 보유 머니
		#endregion  //Field
	}
}
