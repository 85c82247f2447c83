using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 팀 편성 저장 결과 : 서버에 저장된 팀 정보
	/// </summary>
	public class TeamSettingDraderex : IStoCPacket
	{
		public TeamSettingDraderex()
		{
			this.ListTeamInfo = new List<TeamInfo>();
		}

		#region Field

		public List<TeamInfo> ListTeamInfo      { get; set; }
		#endregion  //Field
	}
}
