/*
 * Describes one strengthening rate row, identified by grade and level, which Parse reads from
 * columns 0 and 1.
 */
namespace Game.Table
{
    /// <summary>
    /// 등급과 레벨로 찾는 강화 확률.
    /// </summary>
    public class StrengthenRate : ITableItem
    {
        public int Grade;
        public int Level;

        public override long GetKey(IKeyGenerator generator)
        {
            // With the TwoKey generator, grade goes into the high 32 bits and level into the low
            // 32 bits, so Grade 3, Level 7 give the key 12884901895.
            return generator.Generate(this.Grade, this.Level);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new StrengthenRate()
            {
                Grade = reader.GetInt(line, column++),
                Level = reader.GetInt(line, column++)
            };
        }
    }
}
