/*
 * Looks up text rows from the table manager by index. GetText returns an empty string for index 0
 * or for a missing row, and the formatted overload runs that text through string.Format with the
 * given arguments.
 */
using System;

namespace Game
{
    public class GameText
    {
        public const string ERROR_NAME = "Error";

        public enum E_Language
        {
            Korean = 0,
            English = 1,
            Japanese = 2,
        }

        public static Table.String Get(int index)
        {
            return Table.Manager.Get<Table.String>(index);
        }

        public static string GetText(int index)
        {
            // Index 0 is treated as no text and skips the table lookup.
            if (index == 0)
            {
                return string.Empty;
            }

            Table.String data = Table.Manager.Get<Table.String>(index);
            if (null == data)
            {
                return string.Empty;
            }

            return data.Text;
        }

        public static string GetText(int index, params object[] obj)
        {
            string text = GetText(index);
            return string.Format(text, obj);
        }
    }
}
