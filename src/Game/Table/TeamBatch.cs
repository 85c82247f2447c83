/*
 * Describes one team formation: its name, a value, an icon, and for each of SLOT_MAX slots a front
 * or rear row plus an x, y screen position. Parse reads five header columns, then three
 * interleaved columns per slot, 20 columns in all. GetKey keys the row by Index.
 */
namespace Game.Table
{
    /// <summary>
    /// 팀 진형 : 자리마다 앞줄/뒷줄과 화면 위치.
    /// </summary>
    public class TeamBatch : ITableItem
    {
        /// <summary>
        /// Fixes the length of the Position, Xpos and Ypos arrays and the number of slot column
        /// triples that Parse reads.
        /// </summary>
        public const int SLOT_MAX = 5;

        public enum UnitPosition
        {
            FRONT,
            REAR,
        }

        public int Index;
        public int formationIndex;
        public int NameStringIndex;
        public int ValueText1;
        public string IconPath = string.Empty;
        public UnitPosition[] Position = new UnitPosition[SLOT_MAX];
        public float[] Xpos = new float[SLOT_MAX];
        public float[] Ypos = new float[SLOT_MAX];

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            var result = new TeamBatch();
            result.Index = reader.GetInt(line, column++);
            result.formationIndex = reader.GetInt(line, column++);
            result.NameStringIndex = reader.GetInt(line, column++);
            result.ValueText1 = reader.GetInt(line, column++);
            result.IconPath = reader.GetString(line, column++);
            // Slot i's position, x and y sit in columns 5+3i, 6+3i and 7+3i, so slot 2 reads
            // columns 11–13.
            for (int i = 0; i < SLOT_MAX; ++i)
            {
                // 0 means FRONT and 1 means REAR. Other integers are cast without a range check.
                result.Position[i] = (UnitPosition)reader.GetInt(line, column++);
                result.Xpos[i] = reader.GetFloat(line, column++);
                result.Ypos[i] = reader.GetFloat(line, column++);
            }
            return result;
        }
    }
}
