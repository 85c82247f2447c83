using System.Collections.Generic;

namespace Share.Packet.CtoS
{
	/// <summary>
	/// 무한대륙 층 결과 : 층, 시작 때 받은 토큰, 클리어 여부, 팀 드라덱스의 누적 피해 비율
	/// </summary>
	public class InfinityTowerEnd : ICtoSPacket
	{
		public InfinityTowerEnd()
		{
			this.StageIndex = 0;
			this.Token = string.Empty;
			this.IsClear = false;
			this.InfinityTowerDraderexHpList = new List<InfinityTowerDraderexHpInfo>();
		}

		#region Field

		public int StageIndex				{ get; set; }
		public string Token				{ get; set; }
		public bool IsClear				{ get; set; }
		public List<InfinityTowerDraderexHpInfo> InfinityTowerDraderexHpList	{ get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.InfinityTowerEnd;
		}
	}
}
