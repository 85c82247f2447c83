/*
 * Defines the Administrator table row: an index key, a name string index and an icon path, read in
 * that order from each row.
 */
using System;
using System.Text;
using Game.Message;
using Game.Table;
using Norrovia;
using Norrovia.Runtime;

namespace Game
{
    namespace Table
    {
        public class Administrator : ITableItem
        {
            public int Index;
            public int NameStringIndex;
            public string IconPath = string.Empty;

            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                // Column 0 is not read; the fields follow from column 1.
                int column = 1;

                return new Administrator
                {
                    Index = reader.GetInt(line, column++),
                    NameStringIndex = reader.GetInt(line, column++),
                    IconPath = reader.GetString(line, column++),
                };
            }
        }
    }
}
