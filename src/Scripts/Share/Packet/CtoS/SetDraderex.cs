using System.Collections.Generic;

namespace Share.Packet.CtoS
{
	/// <summary>
	/// 무한의 탑 팀 편성 변경
	/// </summary>
	public class SetDraderex : ICtoSPacket
	{
		public SetDraderex()
		{
			this.BatchIndex = 0;
			this.LeaderSlotIndex = 0;
			this.DicSlotDraderex = new Dictionary<int, int>();
		}

		#region Field

		public long BatchIndex                           { get; set; }		// 진형
		public int LeaderSlotIndex                       { get; set; }
		public Dictionary<int, int> DicSlotDraderex      { get; set; }		// 슬롯 -> 드라덱스 고유 번호
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.InfinityTowerSetDraderex;
		}
	}
}
