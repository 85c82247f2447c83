/*
 * Plain data holder for one draderex: its long unique id, its Unit table index, level, love point
 * and three skill levels. Every field starts at zero, including Level, unlike the tutorial packets
 * that default their level to 1.
 */
namespace Share.Packet
{
	/// <summary>
	/// 드라덱스 하나의 정보
	/// </summary>
	public class Draderex
	{
		public Draderex ()
		{
			this.DraderexID = 0;
			this.DraderexIndex = 0;
			this.Level = 0;
			this.LovePoint = 0;
			this.LeaderSkillLevel = 0;
			this.Skill1Level = 0;
			this.Skill2Level = 0;
		}

		#region Field

		public long DraderexID						{ get; set; }		// 고유 번호
		public int DraderexIndex					{ get; set; }		// Unit 테이블 번호
		public int Level							{ get; set; }
		public int LovePoint						{ get; set; }
		public int LeaderSkillLevel					{ get; set; }
		public int Skill1Level						{ get; set; }
		public int Skill2Level						{ get; set; }
		#endregion  //Field

	}
}
