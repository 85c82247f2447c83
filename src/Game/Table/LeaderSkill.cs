/*
 * Describes one leader skill at one group level: its name and description string indices, an icon
 * path, and up to two effects. Each effect is an area, an effect type from SkillEffectType and a
 * value. Parse reads a row from column 1 in a fixed order. GetKey builds the key from Index
 * together with GroupLevel, so one skill index can hold a different row for each level. Effect
 * type numbers come straight from table cells, which makes the numeric values of SkillEffectType
 * part of the data format.
 */
using System.Text;

namespace Game.Table
{
    public class LeaderSkill : ITableItem
    {
        /// <summary>
        /// Each member's number is the value the table stores, so renumbering a member changes how
        /// every existing row is read. The cast in Parse does not check the range, so a cell
        /// holding a number not listed here becomes an unnamed value rather than an error; a switch
        /// over this type meets such values only in its default branch.
        /// </summary>
        public enum SkillEffectType
        {
            /// <summary>
            /// 0 is also the value both skill_type fields start with before Parse assigns them.
            /// </summary>
            NONE = 0,

            ATTACK_CRITICAL_RATE = 1,       /// 会心率アップ（一定率でアップ）
            ATTACK_CRITICAL_DAMAGE_FIX = 2, /// 会心ダメージ（一定値でアップ） 
            ATTACK_DAMAGE_FIX = 3,          /// 攻撃力（一定値でアップ） 
            DEFENSE_FIX = 4,                /// 防御力（一定値でアップ） 
            SPEED_FIX = 5,                  /// スピード（一定値でアップ） 
            ALL_STATUS_FIX = 6,             /// 攻撃・防御・スピード（一定値でアップ）
            ATTACK_DAMAGE_FIX_EVERY_TURN = 7,/// 攻撃力ターン経過で（一定値でアップ）
            DEFENSE_FIX_EVERY_TURN = 8,      /// 防御力ターン経過で（一定値でアップ）
            SPEED_FIX_EVERY_TURN = 9,        /// スピードターン経過で（一定値でアップ）

            ATTACK_DAMAGE_RATE = 10,        /// 攻撃力アップ（一定率でアップ） 
            DEFENSE_RATE = 11,              /// 防御力アップ（一定率でアップ） 
            SPEED_RATE = 12,                /// スピードアップ（一定率でアップ） 
            ALL_STATUS_RATE = 13,           /// 攻撃・防御・スピードアップ（一定率でアップ）
            ATTACK_DAMAGE_RATE_EVERY_TURN = 14,/// 攻撃力ターン経過で（一定値でアップ）
            DEFENSE_RATE_EVERY_TURN = 15,      /// 防御力ターン経過で（一定値でアップ）
            SPEED_RATE_EVERY_TURN = 16,        /// スピードターン経過で（一定値でアップ）

            // 属性ダメージアップ 
            ATTACK_VIRUS_DAMAGE_RATE = 17,  /// ウイルス種プレイヤー時 攻撃力アップ（一定率でアップ）
            ATTACK_VACCINE_DAMAGE_RATE = 18,/// ワクチン種プレイヤー時 攻撃力アップ（一定率でアップ）
            ATTACK_DATA_DAMAGE_RATE = 19,   /// データ種プレイヤー時 攻撃力アップ（一定率でアップ）

            // 敵の属性ダメージアップ
            DEFENSE_VIRUS_DAMAGE_RATE = 20,/// ウイルス種プレイヤー時 防御力アップ（一定率でアップ）
            DEFENSE_VACCINE_DAMAGE_RATE = 21,/// ワクチン種プレイヤー時 防御力アップ（一定率でアップ）
            DEFENSE_DATA_DAMAGE_RATE = 22,  /// データ種プレイヤー時 防御力アップ（一定率でアップ）

            ATTACK_DEFENSE_PENETRATE_RATE = 23,/// 攻撃時防御貫通 防御力ダウン（一定率でアップ）
            REGENERATE_RATE_EVERY_TURN = 24,/// 一定率のＨＰは、ターン末に回復する（一定値でアップ）

            // スキルダメージ
            ATTACK_SKILL_DAMAGE_RATE = 25,          /// スキル攻撃時ダメージアップ
            ATTACK_SKILL_DAMAGE_RATE_EVERY_TURN = 26, /// スキル攻撃時ダメージアップ（ターン経過）
            DEFENSE_SKILL_DAMAGE_RATE = 27,         /// スキル受けた時防御力アップ 

            // デバフ回避
            IMMUN_BURN = 28,/// 炎上無効
            IMMUN_BLEED = 29,/// 出血無効
            IMMUN_POISON = 30,/// 毒無効
            IMMUN_STUN = 31,/// 朦朧無効 
            IMMUN_ALL = 32, /// 全異常無効 

            ATTACK_FIXED_DAMAGE = 33, /// 攻撃固定ダメージアップ（一定値でアップ）
            DEFENSE_FIXED_DEFENSE = 34, /// 防御固定値ダウン（一定値でアップ）
            ATTACK_VAMPIRIC_RATE = 35, /// 攻撃時吸収HPアップ（一定率でアップ）
            ATTACK_NORMAL_DAMAGE_RATE = 36, /// 通常攻撃時ダメージアップ（一定率でアップ） 
            DEFENSE_NORMAL_DAMAGE_RATE = 37, /// 通常攻撃時防御力アップ（一定率でアップ） 

            // ＨＰでステータスアップ
            HP_RATE_ATTACK = 38,  /// HPが30%以下で攻撃力アップ（一定率でアップ）
            HP_RATE_DEFENSE = 39,  /// HPが30%以下で防御力アップ（一定率でアップ）
            HP_RATE_SPEED = 40,  /// HPが30%以下でスピードアップ（一定率でアップ）

            // ブランクアップ
            ATTACK_PARTY_BLANK_RATE = 41, /// 残りのパーティ数の分攻撃力アップ（一定率でアップ）
            DEFENSE_PARTY_BLANK_RATE = 42,/// 残りのパーティ数の分防御力アップ（一定率でアップ）

            // 追加効果付与
            ATTACK_NORMAL_SKILL_OPTION = 43, /// 通常スキル攻撃時デバフ効果追加（一定確率で追加） 

            DEBUFF_RATE = 44,                   /// デバフ確率アップ（一定率でアップ）
            SPPED_TICK_UP_OTHER_DRADEREX_ATTACK = 45,    /// スピードが他のデジモンの通常攻撃チック時間を減らすスキル （一定確率で発動）
            SKILL_COOLDOWN_DRADEREX_NORMAL_ATTACK = 46,  /// 他のデジモンの通常攻撃のスキルクールダウンを減らすスキル （一定確率で発動）
            ATTACK_DEFENSE_FIX = 47,                    /// 攻撃力&防御力（一定値でアップ） 
            ATTACK_DEFENSE_RATE = 48,                   /// 攻撃力＆防御力アップ（一定率でアップ）
            HP_RATE_ATTACK_DEFENSE = 49,                /// HPが40%以下で攻撃力＆防御力アップ（一定率でアップ）
        }

        public int Index;
        public int GroupLevel;
        public int NameStringIndex;
        public int DescStringIndex;

        public string LeaderSkillIconPath = string.Empty;

        /// <summary>
        /// First effect: area_type1 gives where it applies, skill_type1 what it does and
        /// skill_value1 how much.
        /// </summary>
        public SkillEffectType skill_type1 = SkillEffectType.NONE;
        public SkillArea area_type1;
        public int skill_value1;

        /// <summary>
        /// Second effect, with the same three-part layout as the first. A type cell of 0 reads back
        /// as NONE.
        /// </summary>
        public SkillEffectType skill_type2 = SkillEffectType.NONE;
        public SkillArea area_type2;
        public int skill_value2;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            // Index and GroupLevel together form the key, so rows for one skill at different
            // levels can coexist.
            return generator.Generate(
                this.Index,
                this.GroupLevel
            );
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Column 0 is skipped. The row holds Index, GroupLevel, name and description, then
            // area, type and value for effect 1, the same three for effect 2, and the icon path in
            // column 11.
            int column = 1;

            return new LeaderSkill()
            {
                Index = reader.GetInt(line, column++),
                GroupLevel = reader.GetInt(line, column++),
                NameStringIndex = reader.GetInt(line, column++),
                DescStringIndex = reader.GetInt(line, column++),
                area_type1 = (SkillArea)reader.GetInt(line, column++),
                skill_type1 = (SkillEffectType)reader.GetInt(line, column++),
                skill_value1 = reader.GetInt(line, column++),
                area_type2 = (SkillArea)reader.GetInt(line, column++),
                skill_type2 = (SkillEffectType)reader.GetInt(line, column++),
                skill_value2 = reader.GetInt(line, column++),
                LeaderSkillIconPath = reader.GetString(line, column++)
            };
        }
    }
}
