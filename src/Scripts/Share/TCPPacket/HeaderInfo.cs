/*
 * Pairs a byte-packed header holding a 16-bit size and a char code with a separately stored
 * payload buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace Share.TCPPacket
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)] 
	public class HeaderInfo
	{
		public Int16 size = 0;
		public char code = (char)0;		
	}

	public class Header
    { 
		public HeaderInfo headerInfo = new HeaderInfo();
		public byte[] DataBuffer { get; set; }
	}
}
