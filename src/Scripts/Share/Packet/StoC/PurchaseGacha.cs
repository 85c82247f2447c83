using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 가챠 결과 : 뽑은 가챠 그룹과 얻은 드라덱스(Unit 번호, 고유 번호)
	/// </summary>
	public class PurchaseGacha : IStoCPacket
	{
		public PurchaseGacha()
		{
			this.GroupID = 0;
			this.DraderexIndexList = new List<int>();
			this.DraderexIDList = new List<long>();
		}

		public int GroupID							{ get; set; }		// GachaGroup 번호
		public List<int> DraderexIndexList			{ get; set; }
		public List<long> DraderexIDList			{ get; set; }		// 얻은 드라덱스의 고유 번호 (DraderexIndexList 와 같은 순서)
	}
}
