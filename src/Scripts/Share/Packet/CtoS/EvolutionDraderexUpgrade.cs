using System.Collections.Generic;

namespace Share.Packet.CtoS
{
	/// <summary>
	/// 드라덱스 진화 : 진화할 대상과 재료 드라덱스들
	/// </summary>
	public class EvolutionDraderexUpgrade : ICtoSPacket
	{
		public EvolutionDraderexUpgrade()
		{
			this.DraderexID = 0;
			this.EvolutionIndex = 0;
			this.UseDraderexID = new List<int>();
		}

		public EvolutionDraderexUpgrade(int _DraderexID, int _EvolutionIndex, List<int> _UseDraderexID)
		{
			this.DraderexID = _DraderexID;
			this.EvolutionIndex = _EvolutionIndex;
			this.UseDraderexID = _UseDraderexID;
		}

		#region Field

		public int DraderexID         { get; set; }
		public int EvolutionIndex     { get; set; }		// 진화 후 드라덱스 인덱스
		public List<int> UseDraderexID { get; set; }		// 재료로 쓰는 드라덱스 (빈 슬롯은 0)
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.EvolutionDraderexUpgrade;
		}
	}
}
