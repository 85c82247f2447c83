/*
 * Skill level-up request. SkillIndex picks the slot as the summary lists, so the parameterless
 * constructor's 0 targets the leader skill.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 드라덱스 스킬 레벨업 (0 리더 스킬, 1/2 스킬)
	/// </summary>
	public class DraderexSkillUp : ICtoSPacket
	{
		public DraderexSkillUp()
		{
			this.DraderexID = 0;
			this.SkillIndex = 0;
		}

		public DraderexSkillUp(int _DraderexID, int _SkillIndex)
		{
			this.DraderexID = _DraderexID;
			this.SkillIndex = _SkillIndex;
		}

		#region Field

		public int DraderexID      { get; set; }
		public int SkillIndex      { get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.DraderexSkillUp;
		}
	}
}
