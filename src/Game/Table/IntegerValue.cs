/*
 * A two-integer row, Index and Value, keyed on Index.
 */
using System;

namespace Game.Table
{
    /// <summary>
    ///  テーブルのテスト用クラス
    /// </summary>
    public class IntegerValue : ITableItem
    {
        public int Index;
        public int Value;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Reading starts at column 0, unlike most tables here, so Index comes from the first
            // cell and Value from the second.
            int column = 0;

            return new IntegerValue()
            {
                Index = reader.GetInt(line, column++),
                Value = reader.GetInt(line, column++),
            };
        }
    }
}
