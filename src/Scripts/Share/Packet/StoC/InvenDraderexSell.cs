using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 드라덱스 판매 결과
	/// </summary>
	public class InvenDraderexSell : IStoCPacket
	{
		public InvenDraderexSell()
		{
			this.DraderexID = new List<int>();
			this.Money = 0;
		}

		#region Field

		public List<int> DraderexID      { get; set; }		// 판매된 드라덱스
		public int Money                 { get; set; }		// 판매 후 보유 머니
		#endregion  //Field
	}
}
