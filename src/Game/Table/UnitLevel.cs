/*
 * Describes one level within a level group: the experience needed for the next level and the sell
 * value at this level. Parse reads the four columns in order, and GetKey keys the row by both the
 * group and the level.
 */
namespace Game.Table
{
    /// <summary>
    /// 레벨 그룹과 레벨로 찾는 유닛 레벨 : 다음 레벨까지의 경험치, 팔 때의 값.
    /// </summary>
    public class UnitLevel : ITableItem
    {
        public int LevelGroup;
        public int Level;
        public int NextEXP;
        public int SellMoney;

        public override long GetKey(IKeyGenerator generator)
        {
            // With TwoKey, LevelGroup fills the high 32 bits and Level the low 32 bits, so group
            // 2, level 5 give (2 << 32) | 5.
            return generator.Generate(this.LevelGroup, this.Level);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new UnitLevel()
            {
                LevelGroup = reader.GetInt(line, column++),
                Level = reader.GetInt(line, column++),
                NextEXP = reader.GetInt(line, column++),
                SellMoney = reader.GetInt(line, column++)
            };
        }
    }
}
