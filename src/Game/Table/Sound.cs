/*
 * Lists the resource paths for one sound type, keyed on SoundType.
 */
namespace Game.Table
{
    public class Sound : ITableItem
    {
        public int SoundType;
        public string[] Path;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.SoundType);
        }

        /** 生成 */
        public static ITableItem Parse(int column, ITableReader reader)
        {
            int index = 1;

            var result = new Sound();
            result.SoundType = reader.GetInt(column, index++);
            // Column 2 holds the path count, and exactly that many path cells follow from column
            // 3. A count of 0 gives an empty array, and a negative count throws when the array is
            // created.
            int pathCount = reader.GetInt(column, index++);

            result.Path = new string[pathCount];
            for (int i = 0; i < pathCount; ++i)
            {
                result.Path[i] = reader.GetString(column, index++);
            }
            return result;
        }
    }
}
