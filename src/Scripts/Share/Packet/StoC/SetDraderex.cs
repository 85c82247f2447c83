using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 팀 편성 변경 결과 : 서버에 저장된 팀 정보
	/// </summary>
	public class SetDraderex : IStoCPacket
	{
		public SetDraderex ()
		{
			this.BatchIndex = 0;
			this.LeaderSlotIndex = 0;
			this.DicSlotDraderex = new Dictionary<int, int>();
		}

		#region Field

		public long BatchIndex						{ get; set; }		// 진형
		public int LeaderSlotIndex					{ get; set; }
		public Dictionary<int, int> DicSlotDraderex	{ get; set; }		// 슬롯 -> 드라덱스 고유 번호 (0 이면 빈 슬롯)
		#endregion  //Field
	}
}
