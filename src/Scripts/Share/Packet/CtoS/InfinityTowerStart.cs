/*
 * Starts one floor; StageIndex is the floor, and InfinityTowerEnd reports that floor's result.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 무한대륙 층 시작
	/// </summary>
	public class InfinityTowerStart : ICtoSPacket
	{
		public InfinityTowerStart()
		{
			this.StageIndex = 0;
		}

		#region Field

		public int StageIndex				{ get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.InfinityTowerStart;
		}
	}
}
