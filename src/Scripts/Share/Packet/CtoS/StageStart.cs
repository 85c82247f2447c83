/*
 * Client-to-server request that opens a stage, naming the stage, the team to send in and the
 * IsCaratStart flag; Url gives the endpoint.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 스테이지 시작 : 스테이지, 출전 팀, 카라트 시작 여부
	/// </summary>
	public class StageStart : ICtoSPacket
	{
		/// <summary>
		/// Indexes stay 0 and the flag stays false until the setters or the other constructor fill
		/// them.
		/// </summary>
		public StageStart()
		{
			this.StageIndex = 0;
			this.TeamIndex = 0;
			this.IsCaratStart = false;
		}

		public StageStart(int _StageIndex, int _TeamIndex, bool _IsCaratStart)
		{
			StageIndex = _StageIndex;
			TeamIndex = _TeamIndex;
			IsCaratStart = _IsCaratStart;
		}

		#region Field

		public int StageIndex				{ get; set; }
		public int TeamIndex				{ get; set; }
		public bool IsCaratStart				{ get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.StageStart;
		}
	}
}
