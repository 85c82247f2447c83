/*
 * Wraps a ShopProduct built from the row by ShopProduct.ParseGoogle and keys the entry by that
 * product's Index.
 */
using System;
using System.Linq;

namespace Game
{
    namespace Table
    {
        public class CashPurchaseList : ITableItem
        {
            public ShopProduct Data = null;

            public override long GetKey(IKeyGenerator generator)
            {
                // Depends on Data being set; Parse always assigns it.
                return generator.Generate(Data.Index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                return new CashPurchaseList
                {
                    Data = ShopProduct.ParseGoogle(line, reader),
                };
            }
        }
    }
}
