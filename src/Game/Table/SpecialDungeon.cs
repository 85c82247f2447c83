/*
 * Describes one special dungeon row: its kind, weekday, stage, zone, difficulty, reward and
 * banner, plus the open period kept as raw date and time strings. Parse fills each field from
 * consecutive columns 0 through 12. GetKey builds the lookup key from StageID rather than Index.
 * GetDifficultStringIndex and IsSuddenlyDungeon derive small answers from the parsed fields.
 */
namespace Game.Table
{
    /// <summary>
    /// 특수 던전 (요일, 이벤트, 시련, 돌발, 무한, PvP). 열린 기간은 날짜 "yyyyMMdd" 와 시각 "H:mm".
    /// </summary>
    public class SpecialDungeon : ITableItem
    {
        /// <summary>
        /// Parse casts the stored integer straight to this enum, so declaration order is the column
        /// encoding: 0 is DailyDungeon and 5 is PvPDungeon.
        /// </summary>
        public enum StageType
        {
            DailyDungeon,
            EventDungeon,
            TrialDungeon,
            SuddenlyDungeon,
            InfinityDungeon,
            PvPDungeon,
        }

        public int Index;
        public StageType Stage_type;
        public int Week_type;       // 요일 던전이 열리는 요일 (DayOfWeek)
        public int StageID;
        public int ZoneIndex;
        public int StringIndex;
        public int Difficult;
        public int RewardIndex;
        public string Banner_image = string.Empty;
        public string Start_date = string.Empty;
        public string Start_time = string.Empty;
        public string End_date = string.Empty;
        public string End_time = string.Empty;

        public int GetDifficultStringIndex()
        {
            // Maps difficulty onto the difficulty-name strings that start at 100, so a Difficult
            // of 2 gives string 102.
            return 100 + Difficult;
        }

        public bool IsSuddenlyDungeon()
        {
            return Stage_type == StageType.SuddenlyDungeon;
        }

        // 스테이지 번호로 찾는다 (결과 화면, LobbyFrame 의 다시하기, GUITrial)
        public override long GetKey(IKeyGenerator generator)
        {
            // The key comes from StageID, so a caller holding only a stage number can find this
            // row.
            return generator.Generate(this.StageID);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            var result = new SpecialDungeon();
            result.Index = reader.GetInt(line, column++);
            // The cast does no range check, so an integer outside 0–5 is kept as an unnamed
            // StageType value.
            result.Stage_type = (StageType)reader.GetInt(line, column++);
            result.Week_type = reader.GetInt(line, column++);
            result.StageID = reader.GetInt(line, column++);
            result.ZoneIndex = reader.GetInt(line, column++);
            result.StringIndex = reader.GetInt(line, column++);
            result.Difficult = reader.GetInt(line, column++);
            result.RewardIndex = reader.GetInt(line, column++);
            result.Banner_image = reader.GetString(line, column++);
            // Dates and times stay as the unparsed column text; anything that compares them must
            // parse them itself.
            result.Start_date = reader.GetString(line, column++);
            result.Start_time = reader.GetString(line, column++);
            result.End_date = reader.GetString(line, column++);
            result.End_time = reader.GetString(line, column++);
            return result;
        }
    }
}
