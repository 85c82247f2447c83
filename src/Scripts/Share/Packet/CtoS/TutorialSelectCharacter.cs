/*
 * Client-to-server request that picks the tutorial starting character by its index and gives the
 * level it is received at.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 튜토리얼 시작 캐릭터 선택 요청
	/// </summary>
	public class TutorialSelectCharacter : ICtoSPacket
	{
		/// <summary>
		/// Level defaults to 1, not 0, so a packet built without arguments still carries level 1.
		/// </summary>
		public TutorialSelectCharacter()
		{
			this.DraderexIndex = 0;
			this.Level = 1;
		}

		public TutorialSelectCharacter(int _DraderexIndex, int _Level)
		{
			this.DraderexIndex = _DraderexIndex;
			this.Level = _Level;
		}

		#region Field

		public int DraderexIndex		{ get; set; }		// SelectCharacter.Index
		public int Level				{ get; set; }		// 받는 드라덱스의 레벨
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.TutorialSelectCharacter;
		}
	}
}
