/*
 * Describes one team slot and the user rank that unlocks it. Parse reads the slot Index and
 * UnLockRank from columns 0 and 1, and GetKey keys the row by Index.
 */
namespace Game.Table
{
    /// <summary>
    /// 팀 칸 : 열리는 사용자 랭크.
    /// </summary>
    public class Team : ITableItem
    {
        public int Index;
        public int UnLockRank;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            return new Team()
            {
                Index = reader.GetInt(line, column++),
                UnLockRank = reader.GetInt(line, column++)
            };
        }
    }
}
