/*
 * Maps short names to sound asset names, all prefixed "Bgm_Digi_". They cover lobby, title, logo,
 * story and intro music, plus reward, mail, stage drop, evolution, team setting and boss start
 * cues. Callers pass these strings where a sound is looked up by name.
 */
namespace Game
{
    public class SoundName
    {
        public const string Achievement = "Bgm_Digi_Achievement";
        public const string Button = "Bgm_Digi_Button";
        /// <summary>
        /// The string must match the asset name exactly as spelled here.
        /// </summary>
        public const string Daeth = "Bgm_Digi_Draderex_Daeth";
        public const string Lobby = "Bgm_Digi_Lobby";
        public const string Logo = "Bgm_Digi_Logo";
        public const string MailRecvAll = "Bgm_Digi_Mail_RecvAll";
        public const string Reward = "Bgm_Digi_Reward";
        public const string RewardExp = "Bgm_Digi_Reward_Exp";
        public const string RewardGold = "Bgm_Digi_Reward_Gold";
        public const string RewardRankUp = "Bgm_Digi_Reward_RankUp";
        public const string RewardStar = "Bgm_Digi_Reward_Star";
        public const string StageDrop = "Bgm_Digi_Stage_Drop";
        public const string Story = "Bgm_Digi_Story";
        public const string Title = "Bgm_Digi_Title";
        public const string Evolution = "Bgm_Digi_Evolution";
        public const string TeamSettingAdd = "Bgm_Digi_TeamSetting_Add";
        /// <summary>
        /// The four intro entries differ only in their trailing digit, 1 to 4.
        /// </summary>
        public const string Intro1 = "Bgm_Digi_Intro1";
        public const string Intro2 = "Bgm_Digi_Intro2";
        public const string Intro3 = "Bgm_Digi_Intro3";
        public const string Intro4 = "Bgm_Digi_Intro4";
        public const string BossStart = "Bgm_Digi_Boss_Start";
    }
}
