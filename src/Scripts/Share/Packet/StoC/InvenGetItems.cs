/*
 * Server-to-client inventory response listing Item entries; ListItem starts empty instead of null.
 */
using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 인벤토리 아이템 목록
	/// </summary>
	public class InvenGetItems : IStoCPacket
	{
		public InvenGetItems()
		{
			this.ListItem = new List<Item>();
		}

		#region Field

		public List<Item> ListItem      { get; set; }
		#endregion  //Field
	}
}
