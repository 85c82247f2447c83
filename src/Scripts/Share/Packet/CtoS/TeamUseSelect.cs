/*
 * Client-to-server request that picks the team to play with by its index.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 출전 팀 선택
	/// </summary>
	public class TeamUseSelect : ICtoSPacket
	{
		/// <summary>
		/// TeamIndex starts at 0.
		/// </summary>
		public TeamUseSelect()
		{
			this.TeamIndex = 0;
		}

		public TeamUseSelect(int _TeamIndex)
		{
			this.TeamIndex = _TeamIndex;
		}

		#region Field

		public int TeamIndex      { get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.TeamUseSelect;
		}
	}
}
