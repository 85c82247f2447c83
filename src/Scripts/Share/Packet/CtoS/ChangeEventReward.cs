namespace Share.Packet.CtoS
{
	/// <summary>
	/// 이벤트 포인트로 월드 이벤트 보상 교환 요청
	/// </summary>
	public class ChangeEventReward : ICtoSPacket
	{
		public ChangeEventReward()
		{
			this.RewardIndex = 0;
		}

		public ChangeEventReward(int _RewardIndex)
		{
			this.RewardIndex = _RewardIndex;
		}

		public int RewardIndex				{ get; set; }		// WorldEventReward 번호

		public override string Url()
		{
			return UrlCollection.ChangeEventReward;
		}
	}
}
