/*
 * Defines the Artifact table row: name, rank, icon, type, condition and option, plus a ValueMin to
 * ValueMax range. Fields are parsed in declaration order and rows are keyed by Index.
 */
using System;
using System.Text;
using UnityEngine;

namespace Game
{
    namespace Table
    {
        public class Artifact : ITableItem
        {
            public int Index;
            public int   NameID;
            public int Rank;
            public string IconRes = string.Empty;
            //Description
            public int Type;
            public int ConditionProp;
            public int Option;
            public int DescriptionID;
            public int ValueMin;
            public int ValueMax;

            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                // Reading starts at column 0, so Index is the row's first cell.
                int column = 0;
                return new Artifact
                {
                    Index = reader.GetInt(line, column++),
                    NameID = reader.GetInt(line, column++),
                    Rank = reader.GetInt(line, column++),
                    IconRes = reader.GetString(line, column++),
                    Type = reader.GetInt(line, column++),
                    ConditionProp = reader.GetInt(line, column++),
                    Option = reader.GetInt(line, column++),
                    DescriptionID = reader.GetInt(line, column++),
                    ValueMin = reader.GetInt(line, column++),
                    ValueMax = reader.GetInt(line, column++),
                };
            }
        }
    }
}
