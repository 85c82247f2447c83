/*
 * Describes one unit that the tutorial gacha can give. Parse reads the row Index and the UnitID
 * from columns 0 and 1, and GetKey keys the row by Index.
 */
namespace Game.Table
{
    /// <summary>
    /// 튜토리얼 뽑기에서 나올 수 있는 유닛.
    /// </summary>
    public class TutorialGacha : ITableItem
    {
        public int Index;
        public int UnitID;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new TutorialGacha()
            {
                Index = reader.GetInt(line, column++),
                UnitID = reader.GetInt(line, column++)
            };
        }
    }
}
