namespace Game.Table.Strings
{
    /// <summary>
    /// 나라(언어)별 문자열 테이블의 한 줄. 열 : Index, Text
    /// </summary>
    public class NationString : Game.Table.String
    {
        /// <summary>
        /// Column 0 is Index and column 1 is Text, the same as String.
        /// </summary>
        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new NationString()
            {
                Index = reader.GetInt(line, column++),
                Text = reader.GetString(line, column++)
            };
        }
    }
}
