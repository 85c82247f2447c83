/*
 * Lists the monster icons shown in a stage's information view. Parse reads the Index and then
 * exactly MONSTER_ICON_MAX icon-name columns, and GetKey keys the row by Index.
 */
namespace Game.Table
{
    /// <summary>
    /// 스테이지 안내에 보일 몬스터 아이콘들.
    /// </summary>
    public class ViewStageinfo : ITableItem
    {
        public const int MONSTER_ICON_MAX = 5;

        public int Index;
        public string[] MonsterIcon = new string[MONSTER_ICON_MAX];

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            var result = new ViewStageinfo();
            result.Index = reader.GetInt(line, column++);
            // The icons fill columns 1–5 whether or not each cell holds text, so the array always
            // has MONSTER_ICON_MAX entries.
            for (int i = 0; i < MONSTER_ICON_MAX; ++i)
            {
                result.MonsterIcon[i] = reader.GetString(line, column++);
            }
            return result;
        }
    }
}
