/*
 * A raid entry: its stage, symbol texture, raid level and string index, keyed on Index.
 */
using System.Text;

namespace Game.Table
{
    public class Raid : ITableItem
    {
        public int Index;
        public int StageIndex;
        public string SymbolTexture = string.Empty;
        public int RaidLevel;
        public int StringIndex;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Columns 1 to 5: Index, StageIndex, SymbolTexture, RaidLevel, StringIndex.
            int column = 1;

            return new Raid()
            {
                Index = reader.GetInt(line, column++),
                StageIndex = reader.GetInt(line, column++),
                SymbolTexture = reader.GetString(line, column++),
                RaidLevel = reader.GetInt(line, column++),
                StringIndex = reader.GetInt(line, column++),
            };
        }
    }
}
