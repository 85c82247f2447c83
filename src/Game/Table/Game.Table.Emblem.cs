/*
 * Defines the Emblem table row: name and description string indices and an icon name, parsed from
 * column 1 in declaration order and keyed by Index.
 */
using System;
using System.Text;
using UnityEngine;

namespace Game
{
    namespace Table
    {
        public class Emblem : ITableItem
        {
            public int Index;
            public int NameStrIndex;
            public int DescStrIndex;
            public string icoName = string.Empty;

            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                // Column 0 is not read.
                int column = 1;
                return new Emblem
                {
                    Index = reader.GetInt(line, column++),
                    NameStrIndex = reader.GetInt(line, column++),
                    DescStrIndex = reader.GetInt(line, column++),
                    icoName = reader.GetString(line, column++)
                };
            }
        }
    }
}
