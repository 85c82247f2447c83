/*
 * Describes one stage reward: experience, money and up to RATE_MAX possible drops. Parse always
 * consumes 3 + 2×RATE_MAX columns, reading each drop as a type and value pair. It keeps only the
 * pairs whose type is nonzero, and GetKey keys the row by Index.
 */
namespace Game.Table
{
    /// <summary>
    /// 스테이지 보상 : 경험치, 돈, 그리고 나올 수 있는 것들 (종류 Type 과 그 번호 Value01).
    /// </summary>
    public class StageReward : ITableItem
    {
        public const int RATE_MAX = 5;

        public class Rate
        {
            public int Type;
            public int Value01;
        }

        public int Index;
        public int EXP;
        public int Money;
        /// <summary>
        /// Starts as an empty array and Parse replaces it, so it is never null and may hold
        /// anywhere from 0 to RATE_MAX entries.
        /// </summary>
        public Rate[] Rates = new Rate[0];

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            var result = new StageReward();
            result.Index = reader.GetInt(line, column++);
            result.EXP = reader.GetInt(line, column++);
            result.Money = reader.GetInt(line, column++);

            var rates = new System.Collections.Generic.List<Rate>();
            // Both columns of a pair are read even when the pair is skipped, so the column
            // position stays aligned. Types 3, 0, 5, 0, 0 yield two Rates, and the value beside
            // each 0 type is discarded.
            for (int i = 0; i < RATE_MAX; ++i)
            {
                int type = reader.GetInt(line, column++);
                int value = reader.GetInt(line, column++);
                if (type != 0)
                {
                    rates.Add(new Rate() { Type = type, Value01 = value });
                }
            }
            result.Rates = rates.ToArray();
            return result;
        }
    }
}
