/*
 * One formation's packet data. ArtifactInfo.BatchIndex refers to BatchIndex, and the constructor
 * sets every field to 0.
 */
namespace Share.Packet
{
	/// <summary>
	/// 진형 정보
	/// </summary>
	public class BatchInfo
	{
		public BatchInfo ()
		{
			this.BatchIndex = 0;
			this.FormationType = 0;
			this.FormationLevel = 0;
		}

		#region Field

		public long BatchIndex						{ get; set; }
		public int FormationType					{ get; set; }		// 진형 종류
		public int FormationLevel					{ get; set; }
		#endregion  //Field

	}
}
