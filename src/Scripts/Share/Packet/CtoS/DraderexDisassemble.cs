using System.Collections.Generic;

namespace Share.Packet.CtoS
{
	/// <summary>
	/// 드라덱스 분해 (여러 마리)
	/// </summary>
	public class DraderexDisassemble : ICtoSPacket
	{
		public DraderexDisassemble()
		{
			this.DraderexID = new List<int>();
		}

		#region Field

		public List<int> DraderexID      { get; set; }		// 분해할 드라덱스 고유 번호
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.DraderexDisassemble;
		}
	}
}
