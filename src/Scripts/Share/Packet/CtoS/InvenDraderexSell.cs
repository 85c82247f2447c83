using System.Collections.Generic;

namespace Share.Packet.CtoS
{
	/// <summary>
	/// 드라덱스 판매 (여러 마리)
	/// </summary>
	public class InvenDraderexSell : ICtoSPacket
	{
		public InvenDraderexSell()
		{
			this.DraderexID = new List<int>();
		}

		public InvenDraderexSell(List<int> _DraderexID)
		{
			this.DraderexID = _DraderexID;
		}

		#region Field

		public List<int> DraderexID      { get; set; }		// 판매할 드라덱스 고유 번호
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.InvenDraderexSell;
		}
	}
}
