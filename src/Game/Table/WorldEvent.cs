/*
 * Parses a world event row whose only column read is Index, which GetKey passes to the key
 * generator as the row key.
 */
namespace Game.Table
{
    /// <summary>
    /// 월드 이벤트.
    /// </summary>
    public class WorldEvent : ITableItem
    {
        public int Index;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new WorldEvent()
            {
                Index = reader.GetInt(line, column++)
            };
        }
    }
}
