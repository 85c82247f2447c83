/*
 * Defines the Collection table row: a reward given as a Share.E_Type with a key and a value, and
 * up to REWARD_MAX collection indices, parsed from column 1.
 */
using System;
using Share;

namespace Game
{
    namespace Table
    {
        public class Collection : ITableItem
        {
            const int REWARD_MAX = 3;
            public int Index;
            public int NameStringIndex;
            public Share.E_Type RewardType;
            public int Value1;  // 보상타입에 필요한 키
            public int Value2;  // 보상타입에 필요한 벨류
            public int CollectionCount;
            public int[] CollectionsIndexs;
            
            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                int column = 1;

                Collection data = new Collection();
                data.Index = reader.GetInt(line, column++);
                data.NameStringIndex = reader.GetInt(line, column++);
                // RewardType is stored in the table as an int and cast, not matched by name as
                // GetEnum would do.
                data.RewardType = (Share.E_Type)reader.GetInt(line, column++);
                data.Value1 = reader.GetInt(line, column++);
                data.Value2 = reader.GetInt(line, column++);
                int count = reader.GetInt(line, column++);

                data.CollectionCount = count;
                // Always REWARD_MAX long; CollectionCount tells how many entries were read from
                // the row.
                data.CollectionsIndexs = new int[REWARD_MAX];

                for (int ii = 0; ii < REWARD_MAX; ++ii)
                {
                    // Slots at or beyond count are set to 0 and consume no column: with count 2,
                    // two columns are read and the third slot is 0. A count above 3 still reads
                    // only three.
                    if (ii < count)
                    {
                        data.CollectionsIndexs[ii] = reader.GetInt(line, column++);
                    }
                    else
                    {
                        data.CollectionsIndexs[ii] = 0;
                    }
                }

                return data;
            }
        }
    }
}
