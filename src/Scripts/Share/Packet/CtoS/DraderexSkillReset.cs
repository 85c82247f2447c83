/*
 * Asks the server to reset the skills of the draderex whose unique number is DraderexID; Url takes
 * the address from UrlCollection.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 드라덱스 스킬 초기화
	/// </summary>
	public class DraderexSkillReset : ICtoSPacket
	{
		public DraderexSkillReset()
		{
			this.DraderexID = 0;
		}

		public DraderexSkillReset(int _DraderexID)
		{
			this.DraderexID = _DraderexID;
		}

		#region Field

		public int DraderexID      { get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.DraderexSkillReset;
		}
	}
}
