/*
 * A selectable character: an evolution index and a grade, keyed on Index. The class has no access
 * modifier, so it is internal to its assembly.
 */
using System;

namespace Game.Table
{
    class SelectCharacter : ITableItem
    {
        public int Index;
        public int EvolutionIndex;
        public int Grade;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(
                this.Index
            );
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Columns 1 to 3: Index, EvolutionIndex, Grade.
            int column = 1;

            var result = new SelectCharacter();
            result.Index = reader.GetInt(line, column++);
            result.EvolutionIndex = reader.GetInt(line, column++);
            result.Grade = reader.GetInt(line, column++);

            return result;
        }
    }
}
