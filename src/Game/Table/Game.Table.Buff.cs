/*
 * Defines the Buff table row: grouping, level scaling, effect and icon paths, and a turn count. It
 * also holds up to OPTION_COUNT option codes with two values each, plus name and description
 * string indices.
 */
using System;
using System.Text;

namespace Game
{
    namespace Table
    {
        public class Buff : ITableItem
        {
            public const int OPTION_COUNT = 5;

            public int Index;
            public int Group;
            public float LevelAddition;

            public E_BuffType BuffType;
            public string FollowEffectPath = string.Empty;
            public string FollowEffectName = string.Empty;
            public string IconPath = string.Empty;
            public int TurnCount;

            public OptionCode[] Options;

            public int NameStringIndex;

            public int DescStringIndex;

            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Index);
            }

            /// <summary>
            /// The parameter named column is passed as the reader's line argument, and the local
            /// line serves as the column index, starting at 1.
            /// </summary>
            public static ITableItem Parse(int column, ITableReader reader)
            {
                int line = 1;
                Buff data = new Buff();
                data.Index = reader.GetInt(column, line++);
                data.Group = reader.GetInt(column, line++);
                data.LevelAddition = reader.GetFloat(column, line++);
                data.BuffType = reader.GetEnum<E_BuffType>(column, line++);
                data.FollowEffectPath = reader.GetString(column, line++);
                data.FollowEffectName = reader.GetString(column, line++);
                data.IconPath = reader.GetString(column, line++);
                data.TurnCount = reader.GetInt(column, line++);
                // count sizes Options, but the loop still walks all five fixed slots, so the
                // columns after them are always at the same place.
                int count = reader.GetInt(column, line++);
                data.Options = new OptionCode[count];
                for (int ii = 0; ii < OPTION_COUNT; ++ii)
                {
                    if (ii < count)
                    {
                        data.Options[ii] = new OptionCode();
                        data.Options[ii].Code = reader.GetEnum<E_OptionCode>(column, line++);
                        data.Options[ii].Value01 = reader.GetInt(column, line++);
                        data.Options[ii].Value02 = reader.GetInt(column, line++);
                    }
                    else
                    {
                        // An unused slot skips its three columns. Slots start at column 10 and
                        // take 15 columns in all, so NameStringIndex is always read at column 25
                        // and DescStringIndex at 26, whatever count is.
                        line += 3;
                    }
                }
                data.NameStringIndex = reader.GetInt(column, line++);
                data.DescStringIndex = reader.GetInt(column, line++);
                return data;
            }
        }
    }
}
