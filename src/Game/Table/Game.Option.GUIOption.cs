/*
 * Defines the Formation table row, with attack and defense values for front and rear plus a gold
 * cost. Rows are keyed by ID together with Level, so each level of one formation is its own row.
 */
using Game.Table;
using Share;
using UnityEngine;

namespace Game
{
    namespace Table
    {
        public class Formation : ITableItem
        {
            public int ID;
            public int Level;
            public int FrontATK;
            public int FrontDEF;
            public int RearATK;
            public int RearDEF;
            public int RequirGold; ///< 필요 금액

            public override long GetKey(IKeyGenerator generator)
            {
                // Both values go into the key, so a lookup needs the level as well as the ID.
                return generator.Generate(ID, Level);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                // Unlike most tables here, reading starts at column 0.
                int column = 0;

                return new Formation
                {
                    ID = reader.GetInt(line, column++),
                    Level = reader.GetInt(line, column++),
                    FrontATK = reader.GetInt(line, column++),
                    FrontDEF = reader.GetInt(line, column++),
                    RearATK = reader.GetInt(line, column++),
                    RearDEF = reader.GetInt(line, column++),
                    RequirGold = reader.GetInt(line, column++),
                };
            }
        }
    }
}
