/*
 * Base for client-to-server requests: each subclass supplies its route through Url, and account
 * ID, database index and serial start at zero.
 */
namespace Share.Packet
{
	public abstract class ICtoSPacket
	{
		/// <summary>
		/// 패킷 명으로 Url 체계를 만든다
		/// </summary>
		public abstract string Url();

		public ICtoSPacket ()
		{
			this.AccountID = 0;
			this.DBIndex = 0;
			this.SerialNo = 0;
		}

		#region Field
		
		public int AccountID						{ get; set; }
		public int DBIndex							{ get; set; }
		public uint SerialNo						{ get; set; }
		#endregion  //Field
		
	}
}
