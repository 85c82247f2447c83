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
		}

		#region Field

		public long BatchIndex						{ get; set; }
		#endregion  //Field

	}
}
