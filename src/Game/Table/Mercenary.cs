/*
 * A mercenary entry: the stage it belongs to, its unit index and level, and an honor value, keyed
 * on Index.
 */
using System;

namespace Game.Table
{
    public class Mercenary : ITableItem
    {
        public int Index;
        public int StageIndex;
        public int DraderexIndex;
        public int UnitLevel;
        public int Honor;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Reads columns 1 to 5: Index, StageIndex, DraderexIndex, UnitLevel, Honor.
            int column = 1;

            return new Mercenary()
            {
                Index = reader.GetInt(line, column++),
                StageIndex = reader.GetInt(line, column++),
                DraderexIndex = reader.GetInt(line, column++),
                UnitLevel = reader.GetInt(line, column++),
                Honor = reader.GetInt(line, column++)
            };
        }
    }
}
