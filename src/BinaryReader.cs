/*
 * Adapts a CSVBinaryStream to the ITableReader interface. Each typed cell read is forwarded to the
 * stream with the column passed before the line, and both are narrowed to short.
 */
using System;
using TORROVEL;

namespace Game.Table
{
    public class BinaryReader : ITableReader
    {
        private CSVBinaryStream m_stream = null;

        public BinaryReader(CSVBinaryStream binaryStream)
        {
            m_stream = binaryStream;
        }

        /// <summary>
        /// Indices above 32767 wrap when cast to short, so rows and columns must stay within that
        /// range.
        /// </summary>
        public override int GetInt(int line, int column) { return m_stream.GetInt((short)column, (short)line); }
        public override uint GetHex(int line, int column) { return 0; }
        public override string GetString(int line, int column) { return m_stream.GetString((short)column, (short)line); }
        public override float GetFloat(int line, int column) { return m_stream.GetFloat((short)column, (short)line); }
        /// <summary>
        /// Only a stored value of exactly 1 reads as true; 0, 2 or -1 all give false.
        /// </summary>
        public override bool GetBool(int line, int column)
        {
            int value = m_stream.GetInt((short)column, (short)line);
            return (value == 1) ? true : false;
        }

        private bool Exception(int line, int column)
        {
            string value = GetString(line, column);
            if (string.IsNullOrEmpty(value) || value.Equals('.'))
                return true;

            return false;
        }
    }
}
