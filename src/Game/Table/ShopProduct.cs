/*
 * Holds one shop product and two ways to read it from a row. Parse handles one column layout, and
 * ParseGoogle handles a longer one that adds a product ID string, goods type, priority and daily
 * reward fields. ShopProduct itself is not an ITableItem. ShopProductList wraps a ShopProduct
 * built by Parse so it can be stored in a table, and keys it on the product's Index.
 */
using System;

namespace Game.Table
{
    public class ShopProduct
    {
        public int Index;
        public int ProductGroup;
        /// <summary>
        /// Both parsers set this to true only when the cell is exactly 1. Any other number, 2
        /// included, gives false.
        /// </summary>
        public bool ShowFlag;
        public int Priority;
        
        public E_ShopPayType PriceType;
        public int PriceValue;
        public int PackageGroupID;
        public int TitleStringIndex;
        public int DescStringIndex;
        public int PriceStringIndex;
        public string GoogleProductID = string.Empty;
        public string ProductIcon = string.Empty;
        public string TagIcon = string.Empty;
        public E_GoodsType GoodsType;
        public int dailyrewardpackagegroupid;
        public int dailyrewardcount;
        public string googleproductid;
        /// <summary>
        /// 0なら制約なし
        /// アンロックグループに使用回数は保存している
        /// </summary>
        public int LimitPurchaseGroup;

        /// <summary>
        /// Columns from 1: Index, ProductGroup, ShowFlag, LimitPurchaseGroup, PriceType,
        /// PriceValue, PackageGroupID, the three string indices, ProductIcon, TagIcon. Fields
        /// outside this layout keep their defaults; for example, GoogleProductID stays empty and
        /// both daily reward fields stay 0.
        /// </summary>
        public static ShopProduct Parse(int line, ITableReader reader)
        {
            int column = 1;

            return new ShopProduct()
            {
                Index       = reader.GetInt(line, column++),
                ProductGroup= reader.GetInt(line, column++),
                ShowFlag    =(1==reader.GetInt(line, column++)),
                LimitPurchaseGroup = reader.GetInt(line, column++),
                PriceType   = (E_ShopPayType)reader.GetInt(line, column++),
                PriceValue  = reader.GetInt(line, column++),
                PackageGroupID  = reader.GetInt(line, column++),
                TitleStringIndex= reader.GetInt(line, column++),
                DescStringIndex = reader.GetInt(line, column++),
                PriceStringIndex= reader.GetInt(line, column++),
                ProductIcon     = reader.GetString(line, column++),
                TagIcon         = reader.GetString(line, column++),
                
            };
        }

        /// <summary>
        /// After Index and ProductGroup comes GoogleProductID in column 3, then ShowFlag,
        /// GoodsType, LimitPurchaseGroup, Priority, the price type and value, PackageGroupID, the
        /// daily reward group and count, the three string indices and the two icons, for 17 columns
        /// in all.
        /// </summary>
        public static ShopProduct ParseGoogle(int line, ITableReader reader)
        {
            int column = 1;

            return new ShopProduct()
            {
                Index               = reader.GetInt(line, column++),
                ProductGroup        = reader.GetInt(line, column++),
                GoogleProductID     = reader.GetString(line, column++),
                ShowFlag            = (1==reader.GetInt(line, column++)),
                GoodsType           = (E_GoodsType)reader.GetInt(line, column++),
                LimitPurchaseGroup  = reader.GetInt(line, column++),
                Priority            = reader.GetInt(line, column++),
                PriceType           = (E_ShopPayType)reader.GetInt(line, column++),
                PriceValue          = reader.GetInt(line, column++),
                PackageGroupID      = reader.GetInt(line, column++),
                
                dailyrewardpackagegroupid   = reader.GetInt(line, column++),
                dailyrewardcount            = reader.GetInt(line, column++),

                TitleStringIndex    = reader.GetInt(line, column++),
                DescStringIndex     = reader.GetInt(line, column++),
                PriceStringIndex    = reader.GetInt(line, column++),
                ProductIcon         = reader.GetString(line, column++),
                TagIcon             = reader.GetString(line, column++),
                
            };
        }
    }

    /// <summary>
    /// マスターデータ上ではセルを結合することで複数個の物品を扱うことが出きるようにします
    /// </summary>
    public class ShopProductList : ITableItem
    {
        /// <summary>
        /// GetKey reads Index through this reference, so it must be set before a key is generated.
        /// Parse always sets it.
        /// </summary>
        public ShopProduct Data;


        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Data.Index);
        }

        /// <summary>
        /// Always uses the ShopProduct.Parse layout, never ParseGoogle.
        /// </summary>
        public static ITableItem Parse(int line, ITableReader reader)
        {
            return new ShopProductList() { Data = ShopProduct.Parse(line, reader) };
        }
    }
}
