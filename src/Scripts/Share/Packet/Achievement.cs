namespace Share.Packet
{
	/// <summary>
	/// 패킷마다 함께 오는 도전과제 진행 상황
	/// </summary>
	public class Achievement
	{
		public Achievement ()
		{
			this.Index = 0;
			this.CurValue = 0;
			this.IsComplete = false;
		}

		#region Field

		public int Index							{ get; set; }		// Achievement 테이블 번호
		public int CurValue							{ get; set; }		// 현재값
		public bool IsComplete						{ get; set; }		// 달성 여부
		#endregion  //Field

	}
}
