/*
 * A reward for a band of PVP ranks from RankStart to RankEnd: the package group given and two
 * description strings, keyed on Index.
 */
namespace Game.Table
{
    public class PVPReward : ITableItem
    {
        public int Index;
        /// <summary>
        /// The default of 1 holds only until Parse runs, because Parse reads this value from column
        /// 2.
        /// </summary>
        public int RewardGroup = 1; // 複数リワード用のグループID（いきなりはマスタに入れない、１の固定で）
        public int RankStart;
        public int RankEnd;
        public int PackageGroupID;
        public int RankDescStrIndex;
        public int RewardDescStrIndex;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        /** 生成 */
        public static ITableItem Parse(int column, ITableReader reader)
        {
            // Reads columns 1 to 7 in declaration order.
            int index = 1;

            return new PVPReward()
            {
                Index = reader.GetInt(column, index++),
                RewardGroup = reader.GetInt(column, index++),
                RankStart = reader.GetInt(column, index++),
                RankEnd = reader.GetInt(column, index++),
                PackageGroupID = reader.GetInt(column, index++),
                RankDescStrIndex = reader.GetInt(column, index++),
                RewardDescStrIndex = reader.GetInt(column, index++),
            };
        }
    }
}
