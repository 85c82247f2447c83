/*
 * Serializable Unity asset holding raw table bytes with offsets, a header count and a line count.
 */
using System;
using UnityEngine;

namespace Game
{
    namespace Table
    {
        [Serializable]
        public class BinaryTableData : ScriptableObject
        {
            public byte[] m_ByteData;
            public int[] m_offset;
            public int m_headerCount;
            public int m_lineCount;
        }
    }
}
