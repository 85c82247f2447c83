/*
 * Holds one row of a gacha group table: the price type and price, the draw counts, the unit group
 * with its weight, the display string indices, an icon and a show flag. Parse copies columns 1 to
 * 12 of a row straight into the fields. GetKey builds the lookup key from GroupID together with
 * UnitGroupID, so the pair identifies a row, not GroupID alone.
 */
using System.Text;

namespace Game.Table
{
    public class GachaGroup : ITableItem
    {
        public int              GroupID;			//<< ガシャグループのID
        public E_GachaPayType   PriceType;          //<< 価格のタイプ
        public int              Price;				//<< ガシャ等級(爆熱ガシャ等)１回の価格
        public int              GetCount;			//<< ガシャの回数(特別ガシャ排出数)
        public int              GetBonus;			//<< 特別ガシャ排出数
        public int              UnitGroupID;		//<< ガシャ排出グループID
        public int              Rate;				//<< ガシャ排出グループIDの内重み　0〜99
        public int              NameStringIndex;	//<< ガシャ名
        public int              DescStringIndex;	//<< ガシャ説明文
        public int              PriceStringIndex;   //<< ガシャ価格説明文
        public string IconRes = string.Empty;
        public bool showFlag; //<<FIXガシャ所属種族全死亡の場合の対処

        /** キーコードを取得する */
        public override long GetKey( IKeyGenerator generator)
        {
            // Both IDs feed the key, so one GroupID can appear on several rows as long as each row
            // names a different UnitGroupID.
            return generator.Generate(
                GroupID,
                UnitGroupID);
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            return new GachaGroup()
            {
                GroupID = reader.GetInt(line, 1),
                PriceType = (E_GachaPayType)reader.GetInt(line, 2),
                Price = reader.GetInt(line, 3),
                GetCount = reader.GetInt(line, 4),
                GetBonus = reader.GetInt(line, 5),
                UnitGroupID = reader.GetInt(line, 6),
                Rate = reader.GetInt(line, 7),
                NameStringIndex = reader.GetInt(line, 8),
                DescStringIndex = reader.GetInt(line, 9),
                PriceStringIndex = reader.GetInt(line, 10),
                IconRes = reader.GetString(line, 11),
                showFlag = reader.GetInt(line, 12) != 0
            };
        }
    }
}
