/*
 * Parses one reward row from three int columns in the order Index, Cost, IsOpen. GetKey keys the
 * row by Index through the given generator.
 */
namespace Game.Table
{
    /// <summary>
    /// 월드 이벤트 포인트로 바꾸는 보상.
    /// </summary>
    public class WorldEventReward : ITableItem
    {
        public int Index;
        public int Cost;
        /// <summary>
        /// Kept as the int read from the table column, not converted to bool.
        /// </summary>
        public int IsOpen;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new WorldEventReward()
            {
                Index = reader.GetInt(line, column++),
                Cost = reader.GetInt(line, column++),
                IsOpen = reader.GetInt(line, column++)
            };
        }
    }
}
