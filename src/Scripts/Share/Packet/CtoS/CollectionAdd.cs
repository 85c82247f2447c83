namespace Share.Packet.CtoS
{
	/// <summary>
	/// 도감에 새로 얻은 드라덱스 등록 요청
	/// </summary>
	public class CollectionAdd : ICtoSPacket
	{
		public CollectionAdd()
		{
			this.DraderexIndex = 0;
		}

		public CollectionAdd(int _DraderexIndex)
		{
			this.DraderexIndex = _DraderexIndex;
		}

		public int DraderexIndex				{ get; set; }		// Unit 테이블 번호

		public override string Url()
		{
			return UrlCollection.CollectionAdd;
		}
	}
}
