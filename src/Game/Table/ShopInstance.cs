/*
 * One shop offer instance: its trigger type, priority, layer type, three purchase indices, a
 * banner image and three price string indices, keyed on Index. Parse reads from column 0 and fills
 * the two three-slot arrays in place.
 */
using System;

namespace Game.Table
{
    [Serializable]
    public class ShopInstance : ITableItem
    {
        public enum ShopInstantType : int
        {
            NormalShop      = 1,
            Login           = 2,
            LoginEscalate   = 3,
            ShopEnter       = 4,
        }

        public int          Index;
        public ShopInstantType ShopType;
        public int          Priority;
        public int          LayerType;
        /// <summary>
        /// Both arrays get three slots from their initializers. Parse writes slots 0 to 2 directly,
        /// so the arrays keep length 3.
        /// </summary>
        public int[]        LayerPurchaseIndex  = new int[3];
		public string       Bannerimagepath;
		public int[]        LayerPriceString = new int[3];

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            ShopInstance result = new ShopInstance();
            // Reading starts at column 0: Index 0, ShopType 1, Priority 2, LayerType 3, purchase
            // indices 4 to 6, banner 7, and price strings 8 to 10.
            int column = 0;

            result.Index                 = reader.GetInt(line, column++);
            // The cast is unchecked, so a cell outside 1 to 4 gives an unnamed ShopInstantType,
            // and 0 is not a named member.
            result.ShopType              = (ShopInstantType)reader.GetInt(line, column++);
            result.Priority              = reader.GetInt(line, column++);
            result.LayerType             = reader.GetInt(line, column++);
            result.LayerPurchaseIndex[0] = reader.GetInt(line, column++);
            result.LayerPurchaseIndex[1] = reader.GetInt(line, column++);
            result.LayerPurchaseIndex[2] = reader.GetInt(line, column++);
            result.Bannerimagepath       = reader.GetString(line, column++);
            result.LayerPriceString[0]   = reader.GetInt(line, column++);
            result.LayerPriceString[1]   = reader.GetInt(line, column++);
            result.LayerPriceString[2]   = reader.GetInt(line, column++);

            return result;
        }
    }
}
