/*
 * A quest row: an icon, title and subtitle strings, reward info text, a reward type with two
 * values, and two condition values, keyed on Index.
 */
using System.Text;

namespace Game.Table
{
    public class Quest : ITableItem
    {
        public int Index;
        public string IconPath = string.Empty;
        public int TitleStringIndex;
        public int SubTitleStringIndex;
        public int RewardInfoText;
        public Share.E_Type RewardType;
        public int Value1;
        public int Value2;
        public int Condition1;
        public int Condition2;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(
                this.Index
            );
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Reads columns 1 to 10 in declaration order. RewardType, in column 6, is an unchecked
            // cast from an integer to Share.E_Type.
            int index = 1;
            return new Quest()
            {
                    Index = reader.GetInt(line, index++),
                    IconPath = reader.GetString(line, index++),
                    TitleStringIndex = reader.GetInt(line, index++),
                    SubTitleStringIndex = reader.GetInt(line, index++),
                    RewardInfoText = reader.GetInt(line, index++),
                    RewardType = (Share.E_Type)reader.GetInt(line, index++),
                    Value1 = reader.GetInt(line, index++),
                    Value2 = reader.GetInt(line, index++),
                    Condition1 = reader.GetInt(line, index++),
                    Condition2 = reader.GetInt(line, index++)
            };
        }
    }
}
