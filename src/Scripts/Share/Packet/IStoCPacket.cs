/*
 * Base for server-to-client replies: a new reply starts as E_Fail with an empty message and
 * version, serial zero and an empty achievement list, so success must be set explicitly.
 */
using System;
using System.Collections.Generic;


namespace Share.Packet
{
	public abstract class IStoCPacket
	{
		public IStoCPacket ()
		{
			this.ErrorCode = E_ErrorCode.E_Fail;
			this.ServerMsg = string.Empty;
			this.Version = string.Empty;
			this.SerialNo = 0;
			this.achieveList = new List<Achievement>();
		}

		#region Field
		
		public E_ErrorCode ErrorCode					{ get; set; }
		public string ServerMsg							{ get; set; }
		public string Version							{ get; set; }
		public uint SerialNo							{ get; set; }
		public List<Achievement> achieveList			{ get; set; }
		#endregion  //Field
		
	}
}
