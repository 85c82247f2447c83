/*
 * Describes one wave of a stage: its type, its formation and formation level, and, for each of
 * MONSTER_MAX slots, the monster with its level, skill levels and love point. It also gives the
 * dialogue range and the background music. Parse reads 4 header columns, 30 interleaved monster
 * columns, then 4 trailing columns, 38 in all. GetKey keys the row by Index.
 */
namespace Game.Table
{
    /// <summary>
    /// 스테이지의 한 웨이브 : 나오는 몬스터들과 배경음.
    /// </summary>
    public class Wave : ITableItem
    {
        public const int MONSTER_MAX = 5;

        public int Index;
        public E_WaveType WaveType;
        public int Formation;
        public int FormationLevel;
        public int[] MonsterIndex = new int[MONSTER_MAX];
        public int[] MonsterLevel = new int[MONSTER_MAX];
        public int[] MonsterSkill1Level = new int[MONSTER_MAX];
        public int[] MonsterSkill2Level = new int[MONSTER_MAX];
        public int[] MonsterLeaderSkillLevel = new int[MONSTER_MAX];
        public int[] MonsterLovePoint = new int[MONSTER_MAX];
        public int DialogueStartIndex;
        public int DialogueEndIndex;
        public string BGM = null;
        /// <summary>
        /// This default is always overwritten by Parse, which reads the volume from column 37.
        /// </summary>
        public float BGMVolume = 1f;

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            var result = new Wave();
            result.Index = reader.GetInt(line, column++);
            result.WaveType = (E_WaveType)reader.GetInt(line, column++);
            result.Formation = reader.GetInt(line, column++);
            result.FormationLevel = reader.GetInt(line, column++);
            // Each slot takes six consecutive columns starting at 4+6i, so slot 1 covers columns
            // 10–15. The six arrays are filled side by side, slot by slot.
            for (int i = 0; i < MONSTER_MAX; ++i)
            {
                result.MonsterIndex[i] = reader.GetInt(line, column++);
                result.MonsterLevel[i] = reader.GetInt(line, column++);
                result.MonsterSkill1Level[i] = reader.GetInt(line, column++);
                result.MonsterSkill2Level[i] = reader.GetInt(line, column++);
                result.MonsterLeaderSkillLevel[i] = reader.GetInt(line, column++);
                result.MonsterLovePoint[i] = reader.GetInt(line, column++);
            }
            // The dialogue indices come from columns 34 and 35, right after the monster columns.
            result.DialogueStartIndex = reader.GetInt(line, column++);
            result.DialogueEndIndex = reader.GetInt(line, column++);
            string bgm = reader.GetString(line, column++);
            // An empty or null cell becomes null, so code playing BGM only has to test for null.
            result.BGM = string.IsNullOrEmpty(bgm) ? null : bgm;
            result.BGMVolume = reader.GetFloat(line, column++);
            return result;
        }
    }
}
