using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 무한대륙 정보 : 클리어 한 층, 초기화 횟수, 드라덱스 체력, 무한대륙 팀
	/// </summary>
	public class InfinityTowerInfo : IStoCPacket
	{
		public InfinityTowerInfo ()
		{
			this.StageIndex = 0;
			this.ResetCount = 0;
			this.BatchIndex = 0;
			this.LeaderSlotIndex = 0;
			this.DicSlotDraderex = new Dictionary<int, int>();
			this.InfinityTowerDraderexHpList = new List<InfinityTowerDraderexHpInfo>();
		}

		#region Field

		public int StageIndex											{ get; set; }		// 마지막으로 클리어 한 층의 스테이지 (0 이면 없음)
		public int ResetCount											{ get; set; }
		public long BatchIndex											{ get; set; }		// 진형
		public int LeaderSlotIndex										{ get; set; }
		public Dictionary<int, int> DicSlotDraderex						{ get; set; }		// 슬롯 -> 드라덱스 고유 번호
		public List<InfinityTowerDraderexHpInfo> InfinityTowerDraderexHpList	{ get; set; }
		#endregion  //Field
	}
}
