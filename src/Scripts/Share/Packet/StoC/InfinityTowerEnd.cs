using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 무한대륙 층 결과 : 클리어 한 층, 보상(무한 포인트, 골드), 드라덱스 체력
	/// </summary>
	public class InfinityTowerEnd : IStoCPacket
	{
		public InfinityTowerEnd ()
		{
			this.StageIndex = 0;
			this.InfinityPoint = 0;
			this.Money = 0;
			this.InfinityTowerDraderexHpList = new List<InfinityTowerDraderexHpInfo>();
		}

		#region Field

		public int StageIndex											{ get; set; }
		public int InfinityPoint										{ get; set; }		// 결과 후 가진 무한 포인트
		public int Money												{ get; set; }		// 결과 후 가진 골드
		public List<InfinityTowerDraderexHpInfo> InfinityTowerDraderexHpList	{ get; set; }
		#endregion  //Field
	}
}
