/*
 * One selectable mail reward: a group index, a product type and index, and a value. The key is the
 * row's own Index rather than GroupIndex, so several rows can share one group.
 */
using System;

namespace Game.Table
{
    public class MailSelectReward : ITableItem
    {
        #region 変数
        public int Index;       
        public int GroupIndex;
        public int ProductType;
        public int ProductIndex;
        public int Value1;        
        #endregion
        #region ITableItem
        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Reads columns 1 to 5: Index, GroupIndex, ProductType, ProductIndex, Value1.
            int column = 1;

            return new MailSelectReward()
            {
                Index = reader.GetInt(line, column++),
                GroupIndex = reader.GetInt(line, column++),
                ProductType = reader.GetInt(line, column++),
                ProductIndex = reader.GetInt(line, column++),
                Value1 = reader.GetInt(line, column++),
            };
        }

        #endregion
    }
}
