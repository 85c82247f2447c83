using System;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 메일 받기 결과 : 지운 메일과 받은 보상
	/// </summary>
	public class MailReceive : IStoCPacket
	{
		public MailReceive ()
		{
			this.DeleteMailIndex = 0;
			this.MailType = 0;
			this.ItemIndex = 0;
			this.Value1 = 0;
			this.Value2 = 0;
			this.StaminaUpdateTime = DateTime.MinValue;
			this.PvpStaminaUpdateTime = DateTime.MinValue;
		}

		#region Field

		public long DeleteMailIndex					{ get; set; }		// 받아서 지운 메일
		public int MailType							{ get; set; }		// E_MailType
		public long ItemIndex						{ get; set; }		// 새로 생긴 아이템/드라덱스/아티펙트 고유 번호
		public int Value1							{ get; set; }
		public int Value2							{ get; set; }
		public DateTime StaminaUpdateTime			{ get; set; }
		public DateTime PvpStaminaUpdateTime		{ get; set; }
		#endregion  //Field
	}
}
