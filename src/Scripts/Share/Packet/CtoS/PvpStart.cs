using System.Collections.Generic;

namespace Share.Packet.CtoS
{
	/// <summary>
	/// PvP 대전 시작 : 카라트 사용 여부와 사용할 대전 버프
	/// </summary>
	public class PvpStart : ICtoSPacket
	{
		public PvpStart()
		{
			this.isUseCarat = false;
			this.pvpBuffList = new List<int>();
		}

		#region Field

		public bool isUseCarat				{ get; set; }		// 행동력 대신 카라트
		public List<int> pvpBuffList				{ get; set; }		// BuffShop 번호
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.PvPStart;
		}
	}
}
