using System.Collections.Generic;

namespace Share.Packet.CtoS
{
	/// <summary>
	/// 팀 편성 저장 요청 : 편성된 팀 전부
	/// </summary>
	public class TeamSettingDraderex : ICtoSPacket
	{
		public TeamSettingDraderex()
		{
			this.ListTeamInfo = new List<TeamInfo>();
		}

		#region Field

		public List<TeamInfo> ListTeamInfo      { get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.TeamSettingDraderex;
		}
	}
}
