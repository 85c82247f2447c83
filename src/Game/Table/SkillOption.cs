/*
 * Defines one skill option, the status effect a skill can apply: its effect type, duration in
 * turns, resist value, base value type and value, plus a cut animation name, an effect position
 * and a scale. Parse reads a row from column 1, and the three enum columns go through GetEnum
 * rather than an integer cast. GetKey uses Index, which matches the option number used by the
 * skill table.
 */
using System;

namespace Game.Table
{
    public class SkillOption : ITableItem
    {
        #region 変数

        /** T_SKILLテーブルのオプション番号と同じ
         *  例：ATTACK_OPTION1、 ATTACK_OPTION2、 ATTACK_OPTION3、 ATTACK_OPTION4
         **/
        public int Index;

        /** 効果種類
         *  0：ATTACK_BURN			炎上効果
         *  1：ATTACK_BLEED			出血効果
         *  2：ATTACK_POISON		毒効果
         *  3：ATTACK_STUN			朦朧効果
         *  4：ATTACK_VITAL_DOWN	戦意低下効果
         *  5：ATTACK_INCAPACITATE	無力効果
         *  6：ATTACK_STUTTER		麻痺効果
         *  7：ATTACK_SILENCE		沈黙効果
         */
        public SKILL_OPTION_TYPE Type;

        /** 効果時間 (ターン単位)
         *  持続しない場合は0に設定 
         */
        public int LifeTime;

        /** 耐性値 (「相手の耐性 - 自分の抵抗値」で確率を算出。抵抗値が高い程効果を受けにくい)
         */
        public int ResistValue;

        /** 状態異常の効果
         *  例：出血効果で自分の攻撃力の50%のダメージ or 
         *  一定時間相手の攻撃力を落とす、など
         */
        public SKILL_OPTION_BASE_VALUE BaseValueType;

        public int Value;

        /** カットアニメ名 **/
        public string AnimationName;
        public SKILL_OPTION_EFFECT_POS EffectPos;
        public float EffectScale;

        #endregion

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        /** 生成 */
        public static ITableItem Parse(int line, ITableReader reader)
        {
            // Columns 1 to 9 in declaration order: Index, Type, LifeTime, ResistValue,
            // BaseValueType, Value, AnimationName, EffectPos, EffectScale.
            int column = 1;

            return new SkillOption()
			{
				Index = reader.GetInt(line, column++),
                Type = reader.GetEnum<SKILL_OPTION_TYPE>(line, column++),
				LifeTime = reader.GetInt(line, column++),
				ResistValue = reader.GetInt(line, column++),
                BaseValueType = reader.GetEnum<SKILL_OPTION_BASE_VALUE>(line, column++),
				Value = reader.GetInt(line, column++),
                AnimationName = reader.GetString(line, column++),
                EffectPos = reader.GetEnum<SKILL_OPTION_EFFECT_POS>(line, column++),
                EffectScale = reader.GetFloat(line, column++),
            };
        }
    }
}
