/*
 * Plain data holder for one mail: its id, sender, type, two integer values, the registration and
 * delete dates, and a text description.
 */
using System;

namespace Share.Packet
{
	/// <summary>
	/// 메일 하나의 정보
	/// </summary>
	public class Mail
	{
		public Mail ()
		{
			this.MailID = 0;
			this.Sender = string.Empty;
			this.MailType = 0;
			this.MailValue1 = 0;
			this.MailValue2 = 0;
			// DateTime.MinValue is 0001-01-01, so under the DeleteDate rule a freshly built Mail
			// has no expiry until a real date is set.
			this.RegistDate = DateTime.MinValue;
			this.DeleteDate = DateTime.MinValue;
			this.Description = string.Empty;
		}

		#region Field

		public long MailID							{ get; set; }		// 고유 번호
		public string Sender						{ get; set; }
		public int MailType							{ get; set; }		// E_MailType
		public int MailValue1						{ get; set; }
		public int MailValue2						{ get; set; }
		public DateTime RegistDate					{ get; set; }
		public DateTime DeleteDate					{ get; set; }		// 0001-01-01 이면 기한 없음
		public string Description					{ get; set; }
		#endregion  //Field
	}
}
