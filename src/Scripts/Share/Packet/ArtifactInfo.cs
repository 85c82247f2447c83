namespace Share.Packet
{
	/// <summary>
	/// 아티팩트(낙인) 하나의 정보
	/// </summary>
	public class ArtifactInfo
	{
		public ArtifactInfo ()
		{
			this.ArtifactIdx = 0;
			this.ArtifactID = 0;
			this.ArtifactValue = 0;
			this.BatchIndex = 0;
			this.ArtifactSlot = 0;
		}

		#region Field

		public long ArtifactIdx						{ get; set; }		// 고유 번호
		public int ArtifactID						{ get; set; }		// 테이블 번호
		public int ArtifactValue					{ get; set; }
		public long BatchIndex						{ get; set; }		// 장착한 진형 (0 이면 미장착)
		public int ArtifactSlot						{ get; set; }		// 장착 슬롯
		#endregion  //Field

	}
}
