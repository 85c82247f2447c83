/*
 * Maps an evolution index to a category. Parse reads columns 1 and 2 of a row, and GetKey uses
 * EvolutionIndex alone as the key.
 */
namespace Game.Table
{
    public class Guide : ITableItem
    {
        #region 変数

        public int EvolutionIndex;
        public int Category;

        #endregion

        #region ITableItem
        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.EvolutionIndex);
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Column 0 is skipped. Each post-increment moves one column per field, in initializer
            // order.
            int column = 1;

            return new Guide()
            {
                EvolutionIndex = reader.GetInt(line, column++),
                Category = reader.GetInt(line, column++),
            };
        }

        #endregion
    }
}
