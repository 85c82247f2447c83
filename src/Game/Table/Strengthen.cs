/*
 * Describes one strengthening step that carries only an Index. Parse reads that Index from column
 * 0, and GetKey uses it as the lookup key.
 */
namespace Game.Table
{
    /// <summary>
    /// 강화 단계.
    /// </summary>
    public class Strengthen : ITableItem
    {
        public int Index;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new Strengthen()
            {
                Index = reader.GetInt(line, column++)
            };
        }
    }
}
