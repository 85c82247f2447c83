/*
 * Parses one zone row of four columns in the order Index, WorldIndex, NameStringIndex,
 * BackgroundPath. GetKey keys the row by Index through the given generator.
 */
namespace Game.Table
{
    /// <summary>
    /// 월드 안의 구역 (스테이지들이 모인 곳).
    /// </summary>
    public class WorldZone : ITableItem
    {
        public int Index;
        public int WorldIndex;
        public int NameStringIndex;
        public string BackgroundPath = string.Empty;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new WorldZone()
            {
                Index = reader.GetInt(line, column++),
                WorldIndex = reader.GetInt(line, column++),
                NameStringIndex = reader.GetInt(line, column++),
                BackgroundPath = reader.GetString(line, column++)
            };
        }
    }
}
