/*
 * A PVP pattern: an Index and a list of Count pairs, each a life pattern and a rate, keyed on
 * Index. Parse reads the count, then two cells per pair starting at column 3.
 */
using System;

namespace Game.Table
{
    public class PVPPattern : ITableItem
    {
        public struct Data
        {
            public float LifePattern;
            public float Rate;

            public Data(float lifePattern, float rate)
            {
                this.LifePattern = lifePattern;
                this.Rate = rate;
            }
        }
        
        public const int MAX_COUNT = 5;

        public int Count;
        public int Index;
        public Data[] DataList;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 1;

            var result = new PVPPattern();

            result.Index = reader.GetInt(line, column++);
            result.Count = reader.GetInt(line, column++);

            // The array always has Count slots. When Count is above MAX_COUNT the loop reads no
            // cells and every slot keeps the default pair (0, 0). Otherwise pair i comes from
            // columns 3+2i and 4+2i; for example, Count 2 reads columns 3 and 4, then 5 and 6.
            result.DataList = new Data[result.Count];
            for (int i = 0; i < result.Count; ++i)
            {
                if (result.Count > MAX_COUNT)
                {
                    continue;
                }

                var lifePattern = reader.GetFloat(line, column++);
                var rate = reader.GetFloat(line, column++);
                result.DataList[i] = new Data(lifePattern, rate);
            }

            return result;
        }
    }
}
