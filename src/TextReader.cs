/*
 * Reads typed cells from one row of text, which must be set with Begin before any Get call. The
 * column indexes that row and the line appears only in log messages. Empty cells and cells
 * starting with '.' count as blank.
 */
using System;

namespace Game.Table
{
    public class TextReader : ITableReader
    {
        private string[] m_texts = null;
        public TextReader() { }

        public void Begin(string[] texts)
        {
            m_texts = texts;
        }
        public override int GetInt(int line, int column)
        {
            int result = 0;
            try
            {
                // An empty cell gives 0. A non-numeric cell makes int.Parse throw; the exception
                // is logged and result is still 0, so bad input also returns 0.
                if (string.IsNullOrEmpty(m_texts[column]))
                    result = 0;
                else
                    result = int.Parse(m_texts[column]);
            }
            catch (Exception e)
            {
                Log.Write(e.Message + "......Bad Type Int line : " + line + " col : " + column);
                if (Exception(line, column))
                    return 0;
            }

            return result;
        }

        public override uint GetHex(int line, int column)
        {
            if (Exception(line, column))
                return 0;

            // Parses plain hex digits, so "1F" gives 31, while a "0x" prefix makes uint.Parse
            // throw FormatException.
            return uint.Parse(
                m_texts[column],
                System.Globalization.NumberStyles.HexNumber);
        }

        public override string GetString(int line, int column)
        {
            int a = 0;
            if (int.TryParse(m_texts[column], out a))
            {

            }
            // A blank cell returns an empty string; this includes one such as ".5", whose text is
            // discarded.
            if (Exception(line, column))
                return string.Empty;

            return m_texts[column];
        }

        public override float GetFloat(int line, int column)
        {
            float result = 0f;
            try
            {
                // float.Parse follows the current culture's decimal separator. A failed parse is
                // logged and 0 is returned.
                if (string.IsNullOrEmpty(m_texts[column]))
                    result = 0f;
                else
                    result = float.Parse(m_texts[column]);
            }
            catch (Exception e)
            {
                Log.Write(e.Message + "......Bad Type Float");
                if (Exception(line, column))
                    return 0f;
            }

            return result;
        }

        public override bool GetBool(int line, int column)
        {
            if (Exception(line, column))
                return false;

            // Only the first character is tested, so "1" and "10" are true and "0" or "2" are
            // false.
            return (m_texts[column][0] == '1') ? true : false;
        }

        public bool Exception(int line, int column)
        {
            if (string.IsNullOrEmpty(m_texts[column]) ||
                m_texts[column][0] == '.')
                return true;
            return false;
        }
    }
}
