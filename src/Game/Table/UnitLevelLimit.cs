/*
 * Gives the maximum level reachable at one evolution grade. Parse reads EvGrade and MaxLevel from
 * columns 0 and 1, and GetKey keys the row by EvGrade.
 */
namespace Game.Table
{
    /// <summary>
    /// 진화 등급마다 최대 레벨.
    /// </summary>
    public class UnitLevelLimit : ITableItem
    {
        public int EvGrade;
        public int MaxLevel;

        public override long GetKey(IKeyGenerator generator)
        {
            // EvGrade is stored as a plain int here, so a Unit's E_DraderexGrade must be cast to
            // int to look up its row.
            return generator.Generate(this.EvGrade);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new UnitLevelLimit()
            {
                EvGrade = reader.GetInt(line, column++),
                MaxLevel = reader.GetInt(line, column++)
            };
        }
    }
}
