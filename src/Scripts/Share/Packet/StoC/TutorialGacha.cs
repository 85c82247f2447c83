using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 튜토리얼 알 뽑기 결과 (뽑힌 드라덱스)
	/// </summary>
	public class TutorialGacha : IStoCPacket
	{
		public TutorialGacha()
		{
			this.ListDraderex = new List<Draderex>();
		}

		#region Field

		public List<Draderex> ListDraderex { get; set; }		// 받은 드라덱스
		#endregion  //Field
	}
}
