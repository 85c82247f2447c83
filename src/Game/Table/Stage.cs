/*
 * Describes one stage: entry cost and requirements, rewards, map position, up to WAVE_MAX wave
 * references and the background, effect and weather assets. Parse reads 35 columns in a fixed
 * order. Columns 0–17 are the scalars, 18–22 the wave slots, 23–33 the asset strings and 34 the
 * entry type. While reading the waves it also works out WaveCount. GetKey keys the row by Index.
 */
namespace Game.Table
{
    /// <summary>
    /// 스테이지 한 판.
    /// </summary>
    public class Stage : ITableItem
    {
        /// <summary>
        /// Fixes both the WaveIndex array length and how many wave columns Parse consumes, so
        /// changing it shifts every column after the waves.
        /// </summary>
        public const int WAVE_MAX = 5;
        private const int DIFFICULT_STRING_BASE = 100;

        public int Index;
        public E_StageType Type;
        public int ZoneIndex;
        public int Difficult;
        public int StringIndex;
        public int Stamina;
        public int NeedCaratStart;
        public int ReqStage;
        public int ReqItem01;
        public int ReqItem02;
        public int ReqItem03;
        public int RewardIndex;
        public int Reward_1;
        public int Reward_2;
        public bool HiddenReward;
        public int StagePanelType;
        public float PosX;
        public float PosY;
        public int WaveCount;
        /// <summary>
        /// Always holds WAVE_MAX entries; a slot of 0 is treated as empty when WaveCount is
        /// computed.
        /// </summary>
        public int[] WaveIndex = new int[WAVE_MAX];
        public string BackPath = string.Empty;
        public string BackName = string.Empty;
        public string CenterPath = string.Empty;
        public string CenterName = string.Empty;
        public string FrontPath = string.Empty;
        public string FrontName = string.Empty;
        public string BackEffectPath = string.Empty;
        public string BackEffectName = string.Empty;
        public string FrontEffectPath = string.Empty;
        public string FrontEffectName = string.Empty;
        public string Weather = string.Empty;
        public E_StageEntryType EntryType;

        /// <summary>난이도 이름의 문자열 번호 (보통, 어려움, ... 이 100번부터 차례로).</summary>
        public int GetDifficultStringIndex()
        {
            // For example, a Difficult of 1 gives string 101.
            return DIFFICULT_STRING_BASE + Difficult;
        }

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            var result = new Stage();
            result.Index = reader.GetInt(line, column++);
            result.Type = (E_StageType)reader.GetInt(line, column++);
            result.ZoneIndex = reader.GetInt(line, column++);
            result.Difficult = reader.GetInt(line, column++);
            result.StringIndex = reader.GetInt(line, column++);
            result.Stamina = reader.GetInt(line, column++);
            result.NeedCaratStart = reader.GetInt(line, column++);
            result.ReqStage = reader.GetInt(line, column++);
            result.ReqItem01 = reader.GetInt(line, column++);
            result.ReqItem02 = reader.GetInt(line, column++);
            result.ReqItem03 = reader.GetInt(line, column++);
            result.RewardIndex = reader.GetInt(line, column++);
            result.Reward_1 = reader.GetInt(line, column++);
            result.Reward_2 = reader.GetInt(line, column++);
            result.HiddenReward = reader.GetBool(line, column++);
            result.StagePanelType = reader.GetInt(line, column++);
            result.PosX = reader.GetFloat(line, column++);
            result.PosY = reader.GetFloat(line, column++);
            // WaveCount becomes the 1-based position of the last nonzero slot. Empty slots before
            // it still count: waves 11, 12, 0, 14, 0 give a WaveCount of 4, and all zeros give 0.
            result.WaveCount = 0;
            for (int i = 0; i < WAVE_MAX; ++i)
            {
                result.WaveIndex[i] = reader.GetInt(line, column++);
                if (result.WaveIndex[i] != 0)
                {
                    result.WaveCount = i + 1;
                }
            }
            // The asset strings start at column 23, right after the five wave columns.
            result.BackPath = reader.GetString(line, column++);
            result.BackName = reader.GetString(line, column++);
            result.CenterPath = reader.GetString(line, column++);
            result.CenterName = reader.GetString(line, column++);
            result.FrontPath = reader.GetString(line, column++);
            result.FrontName = reader.GetString(line, column++);
            result.BackEffectPath = reader.GetString(line, column++);
            result.BackEffectName = reader.GetString(line, column++);
            result.FrontEffectPath = reader.GetString(line, column++);
            result.FrontEffectName = reader.GetString(line, column++);
            result.Weather = reader.GetString(line, column++);
            // The last column, 34. The cast to E_StageEntryType does no range check.
            result.EntryType = (E_StageEntryType)reader.GetInt(line, column++);
            return result;
        }
    }
}
