namespace Game.Table
{
    /// <summary>
    /// 시련 스테이지 (클리어하지 않은 첫 줄이 지금의 시련).
    /// </summary>
    public class Trial : ITableItem
    {
        public int Index;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        /// <summary>
        /// A row holds only the index, which is also the key.
        /// </summary>
        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new Trial()
            {
                Index = reader.GetInt(line, column++)
            };
        }
    }
}
