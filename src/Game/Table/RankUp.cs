/*
 * The requirements and stat bonuses for one rank of one unit group: up to REQ_ITEM_MAX required
 * item IDs and five bonus values. The key is GroupIndex together with UnitRank, so each group has
 * its own row for each rank.
 */
using System.Collections.Generic;

namespace Game.Table
{
    public class RankUp : ITableItem
    {
        #region
        private const int REQ_ITEM_MAX = 5;
        #endregion
        #region 変数
        public int GroupIndex;
        public int UnitRank;
        public List<int> ReqItem = new List<int>();
        public int RankBonusAtk;
        public int RankBonusDef;
        public int RankBonusSpeed;
        public int RankBonusCritical;
        public int RankBonusHP;
        #endregion
        #region ITableItem
        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.GroupIndex, this.UnitRank);
        }

        /** 生成 */
        public static ITableItem Parse(int column, ITableReader reader)
        {
            // Reading starts at column 0: GroupIndex in 0, UnitRank in 1, item slots in 2 to 6,
            // and bonuses in 7 to 11 (attack, defence, speed, critical, HP).
            int index = 0;
            var result = new RankUp();
            result.GroupIndex = reader.GetInt(column, index++);
            result.UnitRank = reader.GetInt(column, index++);
            for (int i = 0; i < REQ_ITEM_MAX; i++)
            {
               int itemID = reader.GetInt(column, index++);
                // A 0 cell is an empty slot and is not added, so ReqItem keeps only the nonzero
                // IDs in slot order; cells 5, 0, 7, 0, 0 give [5, 7]. All five cells are read
                // either way, which keeps the bonus columns fixed.
                if (itemID != 0)
                {
                    result.ReqItem.Add(itemID);
                }
            }
            result.RankBonusAtk = reader.GetInt(column, index++);
            result.RankBonusDef = reader.GetInt(column, index++);
            result.RankBonusSpeed = reader.GetInt(column, index++);
            result.RankBonusCritical = reader.GetInt(column, index++);
            result.RankBonusHP = reader.GetInt(column, index++);
            return result;
        }
        #endregion
    }
}
