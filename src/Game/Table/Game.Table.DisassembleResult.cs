/*
 * Defines a disassembly result row: a group, an item index, a count and a rate, read from column
 * 1.
 */
using System;

namespace Game
{
    namespace Table
    {
        public class DisassembleResult : ITableItem
        {
            public int GroupID;
            public int Index;
            public int Count;
            public int Rate;


            public override long GetKey(IKeyGenerator generator)
            {
                // Only Index forms the key; GroupID is not part of it.
                return generator.Generate(Index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                int column = 1;

                return new DisassembleResult
                {
                    GroupID = reader.GetInt(line, column++),
                    Index = reader.GetInt(line, column++),
                    Count = reader.GetInt(line, column++),
                    Rate = reader.GetInt(line, column++),
                };
            }
        }
    }
}
