/*
 * Defines the Achievement table row and parses it from one table row starting at column 1. Rows
 * are keyed by Index alone.
 */
using System;
using System.Text;
using Share;
using UnityEngine;

namespace Game
{
    namespace Table
    {
        public class Achievement : ITableItem
        {
            public int Index;
            public int Category;
            public int Period;
            public int Type;
            public int Require;
            public int Value01;
            public int Value02;
            public int Value03;
            public int PackageGroupID;
            public int NameStringIndex;
            public string IconPath = string.Empty;
            public int DescStringIndex;
            /// <summary>
            /// Parse never reads this, so every parsed row keeps -1.
            /// </summary>
            public int NextIndex=-1;
            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                // Column order differs from field order: IconPath is read right after
                // PackageGroupID and before NameStringIndex and DescStringIndex.
                int column = 1;

                return new Achievement
                {
                    Index = reader.GetInt(line, column++),
                    Category = reader.GetInt(line, column++),
                    Period = reader.GetInt(line, column++),
                    Type = reader.GetInt(line, column++),
                    Require = reader.GetInt(line, column++),
                    Value01 = reader.GetInt(line, column++),
                    Value02 = reader.GetInt(line, column++),
                    Value03 = reader.GetInt(line, column++),
                    PackageGroupID = reader.GetInt(line, column++),
                    IconPath = reader.GetString(line,column++),
                    NameStringIndex = reader.GetInt(line, column++),
                    DescStringIndex = reader.GetInt(line, column++),
                };
            }
        }
    }
}
