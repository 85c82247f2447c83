/*
 * One tip: an Index and the string index of its text.
 */
namespace Game.Table
{
    /// <summary>
    /// Tips用のテーブルです
    /// </summary>
    public class RandomTip : ITableItem
    {
        public int Index;
        public int StringIndex;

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
            // Reads columns 1 and 2.
            int column = 1;

            return new RandomTip()
            {
                Index = reader.GetInt(line, column++),
                StringIndex = reader.GetInt(line, column++)
            }
            ;
        }
    }
}
