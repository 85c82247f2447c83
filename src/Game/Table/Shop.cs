/*
 * A shop tab: its shop type, tab index, tab label string and the product group it lists, keyed on
 * Index.
 */
using System;

namespace Game.Table
{
    public class Shop : ITableItem
    {
        public E_ShopType ShopType;
        public int Index;
        public int TabIndex;
        public int TabStringIndex;
        public int ProductGroup;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // The row order differs from the declaration order: Index is column 1 and ShopType is
            // column 2.
            int column = 1;

            return new Shop()
            {
                Index = reader.GetInt(line, column++),
                ShopType = (E_ShopType)reader.GetInt(line, column++),
                TabIndex = reader.GetInt(line, column++),
                TabStringIndex = reader.GetInt(line, column++),
                ProductGroup = reader.GetInt(line, column++)
            };
        }
    }
}
