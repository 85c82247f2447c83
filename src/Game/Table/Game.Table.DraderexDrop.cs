/*
 * Defines a drop rate row read from column 1 and keyed by Index and DraderexIndex together.
 */
using System;

namespace Game
{
    namespace Table
    {
        public class DraderexDrop : ITableItem
        {
            public int Index;
            public int DraderexIndex;
            public int Rate;


            public override long GetKey(IKeyGenerator generator)
            {
                // Neither value alone identifies a row; lookups need both.
                return generator.Generate(Index, DraderexIndex);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                int column = 1;

                return new DraderexDrop
                {
                    Index = reader.GetInt(line, column++),
                    DraderexIndex = reader.GetInt(line, column++),
                    Rate = reader.GetInt(line, column++),
                };
            }
        }
    }
}
