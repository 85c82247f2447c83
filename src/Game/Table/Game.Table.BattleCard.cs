/*
 * Defines the BattleCard table row, with its card type parsed from the enum name in the table, and
 * keys it by Index.
 */
using Game.Battle;
using Share;
using System;
using System.Text;

namespace Game
{
    namespace Table
    {
        public class BattleCard : ITableItem
        {
            public int Index;
            public Const_BattleCard.E_Type CardType;
            public float Rate;
            public int Value01;
            public int Value02;
            public string SpriteName = string.Empty;

            public int NameStringIndex;

            public int DescStringIndex;

            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Index);
            }

            /// <summary>
            /// CardType goes through GetEnum, so a lowercase name is accepted when its uppercase
            /// form is defined.
            /// </summary>
            public static ITableItem Parse(int line, ITableReader reader)
            {
                // Reading starts at column 1. SpriteName is read last, after the string indices,
                // although it is declared before them.
                int column = 1;

                return new BattleCard
                {
                    Index = reader.GetInt(line, column++),
                    CardType = reader.GetEnum<Const_BattleCard.E_Type>(line, column++),
                    Rate = reader.GetFloat(line, column++),
                    Value01 = reader.GetInt(line, column++),
                    Value02 = reader.GetInt(line, column++),
                    NameStringIndex = reader.GetInt(line, column++),
                    DescStringIndex = reader.GetInt(line, column++),
                    SpriteName = reader.GetString(line, column++),
                };
            }
        }
    }
}
