/*
 * Computes the separate pieces of a PVP hit: attack-side damage, the target's adjusted defense,
 * critical chance and multiplier, element affinity, and percentage or flat modifiers from both
 * sides. Every method is static and reads only the shared DAMAGE_MULTIFLY table and the actors
 * passed in. Each method starts from a stat on the actor's Status element, adds leader passive
 * values found through PassiveSkill.GetPassiveSkill, and some also add buff or debuff values from
 * the SkillOption element. All values are integers in percent-style units, and each integer
 * division truncates. Combining these pieces into a final hit is left to callers.
 */
using Game.Table;
using UnityEngine;

namespace Game.Battle
{
    public class CombatCalculate
    {

        //攻撃-防衛
        private static int[,] DAMAGE_MULTIFLY =
        {
            {100, 100, 100, 100},
            {100, 100, 125,  75},
            {100,  75, 100, 125},
            {100, 125,  75, 100},
        };

        /// <summary>
        /// 相性判定
        /// </summary>
        /// <param name="attack"></param>
        /// <param name="defend"></param>
        /// <returns>属性相性</returns>
        public static E_DamageType CheckPropertyMultifly(Actor attack, Actor defend)
        {
            //! 防御側と攻撃側のユニットプロパティごとにダメージ倍率を変化させる。
            //  今はそのタイプが食らうダメージ数値を変動させている。
            E_UnitProperty actProperty = attack.GetElement<Status>().GetUnit().Data.UnitProperty;
            E_UnitProperty targetProperty = defend.GetElement<Status>().GetUnit().Data.UnitProperty;

            // Rows are the attacker's property and columns the defender's, indexed by the enum's
            // integer value. Any value outside 0–3 throws IndexOutOfRangeException. Row 0 and
            // column 0 are all 100, so that property is neutral both ways. Example: attacker 1
            // against defender 2 reads 125.
            var damageValue = DAMAGE_MULTIFLY[(int)actProperty, (int)targetProperty];
            // The table holds only 100, 125 and 75, so one of these cases always matches. The
            // NORMAL return after the switch is reached only if a new value is added to the table.
            switch (damageValue)
            {
                case 100:
                    return E_DamageType.NORMAL;
                case 125:
                    return E_DamageType.PLUS;
                case 75:
                    return E_DamageType.MINUS;
            }
            return E_DamageType.NORMAL;
        }

        /// <summary>
        /// ダメージ値を計算
        /// </summary>
        /// <param name="actor"></param>
        /// <param name="target"></param>
        /// <param name="skillDMGRate"></param>
        /// <param name="actorPassiveSkill">リーダースキルプロパティ</param>
        /// <param name="isPercent">パーセント表示かどうか</param>
        /// <returns>ダメージ値</returns>
        public static int GetDamage(Actor actor, Actor target, float skillDMGRate, PassiveSkill actorPassiveSkill, bool isPercent = false)
        {
            Status actorStatus = actor.GetElement<Status>();
            Status targetStatus = target.GetElement<Status>();
            int actAtk;
            if (isPercent)
            {
                // In percent mode the damage is a share of the target's HP, and the actor's
                // attack, passives and skill options are not used. skillDMGRate is truncated to an
                // int before the multiply. Example: HP 2000 with a rate of 30.7 gives 2000*30/100
                // = 600.
                actAtk = (int)targetStatus.HP * (int)(skillDMGRate) / 100;
            }
            else
            {
                actAtk = (int)actorStatus.Attack;
                // rate collects percentage changes to attack and fix collects flat additions. Both
                // start at 0, so with no passives or options the attack passes through unchanged
                // before the skill rate is applied.
                int rate = 0;
                int fix = 0;
                int skillValue;

                //攻撃力増減
                //スキルが発動された場合はそのスキル効果を適応する
                LeaderSkill.SkillEffectType[] atkUpOrDown = new LeaderSkill.SkillEffectType[]
                {
                    LeaderSkill.SkillEffectType.ATTACK_DAMAGE_RATE,
                    LeaderSkill.SkillEffectType.ALL_STATUS_RATE,
                    LeaderSkill.SkillEffectType.ATTACK_DAMAGE_RATE_EVERY_TURN,
                    LeaderSkill.SkillEffectType.ATTACK_PARTY_BLANK_RATE,
                    LeaderSkill.SkillEffectType.HP_RATE_ATTACK,
                    LeaderSkill.SkillEffectType.ATTACK_DEFENSE_RATE,
                    LeaderSkill.SkillEffectType.HP_RATE_ATTACK_DEFENSE,
                };
                // ALL_STATUS_RATE, ALL_STATUS_FIX and the ATTACK_DEFENSE_* types also appear in
                // GetDefense's lists. A single leader skill of those types therefore raises both
                // attack here and defense there.
                LeaderSkill.SkillEffectType[] atkFix = new LeaderSkill.SkillEffectType[]
                {
                    LeaderSkill.SkillEffectType.ATTACK_DAMAGE_FIX,
                    LeaderSkill.SkillEffectType.ATTACK_DAMAGE_FIX_EVERY_TURN,
                    LeaderSkill.SkillEffectType.ALL_STATUS_FIX,
                    LeaderSkill.SkillEffectType.ATTACK_DEFENSE_FIX,
                };
                // A whole list of effect types yields one out value. That value is added only when
                // the call returns true; on false, skillValue is ignored.
                if (actorPassiveSkill.GetPassiveSkill(atkUpOrDown, out skillValue))
                {
                    rate += skillValue;
                }
                if (actorPassiveSkill.GetPassiveSkill(atkFix, out skillValue))
                {
                    fix += skillValue;
                }

                // Hack : Data
                SkillOption actorOption = actor.GetElement<SkillOption>();
                // A null option means that buff or debuff is not active. ATK_UP and ATK_DOWN shift
                // the same percentage as the leader skill rate, so they add together with it
                // before the single multiply.
                SkillOptionData attackUpData = actorOption.GetSkillOption(SKILL_OPTION_TYPE.ATK_UP);
                if (attackUpData != null)
                {
                    rate += attackUpData.Value;
                }
                SkillOptionData attackDownData = actorOption.GetSkillOption(SKILL_OPTION_TYPE.ATK_DOWN);
                if (attackDownData != null)
                {
                    rate -= attackDownData.Value;
                }

                // The order is: apply the rate percentage, add the flat fix, then scale by the
                // skill rate. Each step truncates. Example: attack 1000, rate 20, fix 50,
                // skillDMGRate 150 gives 1000*120/100 = 1200, then +50 = 1250, then *150/100 =
                // 1875.
                actAtk =  (actAtk * (100 + rate) / 100 + fix) * (int)(skillDMGRate) / 100;
            }
            // The clamp applies to both branches. A total rate below -100, or a negative fix
            // larger than the scaled attack, would otherwise produce negative damage.
            if (actAtk < 0) actAtk = 0;
            return actAtk;
        }
        /// <summary>
        ///    防御力減算値
        /// </summary>
        /// <param name="actor"></param>
        /// <param name="target"></param>
        /// <param name="actorPassiveSkill">攻撃側リーダースキルプロパティ</param>
        /// <param name="targetPassiveSkill">防御側リーダースキルプロパティ</param>
        /// <returns>防御減算値ダメージ値</returns>
        public static int GetDefense(Actor actor, Actor target, PassiveSkill actorPassiveSkill, PassiveSkill targetPassiveSkill)
        {
            Status actorStatus = actor.GetElement<Status>();
            Status targetStatus = target.GetElement<Status>();

            // The summary describes the return value as a defense amount to subtract. Raising it
            // lowers the hit's damage.
            int taretDef = (int)targetStatus.Defense;

            int rate = 0;
            int fix = 0;
            int penetrate = 0;
            int skillValue;

            //防御力増減
            //スキルが発動された場合はそのスキル効果を適応する
            LeaderSkill.SkillEffectType[] defUpOrDown = new LeaderSkill.SkillEffectType[]
            {
                LeaderSkill.SkillEffectType.ALL_STATUS_RATE,
                LeaderSkill.SkillEffectType.DEFENSE_RATE,
                LeaderSkill.SkillEffectType.DEFENSE_RATE_EVERY_TURN,
                LeaderSkill.SkillEffectType.DEFENSE_PARTY_BLANK_RATE,
                LeaderSkill.SkillEffectType.HP_RATE_DEFENSE,
                LeaderSkill.SkillEffectType.ATTACK_DEFENSE_RATE,
                LeaderSkill.SkillEffectType.HP_RATE_ATTACK_DEFENSE,
            };
            LeaderSkill.SkillEffectType[] defFix = new LeaderSkill.SkillEffectType[]
            {
                LeaderSkill.SkillEffectType.DEFENSE_FIX,
                LeaderSkill.SkillEffectType.ALL_STATUS_FIX,
                LeaderSkill.SkillEffectType.DEFENSE_FIX_EVERY_TURN,
                LeaderSkill.SkillEffectType.ATTACK_DEFENSE_FIX,
            };
            // Defense rate and fix come from the target's passive skills. Penetration comes from
            // the attacker's passive skills, so both sides' leader skills feed this one value.
            if (targetPassiveSkill.GetPassiveSkill(defUpOrDown, out skillValue))
            {
                rate += skillValue;
            }
            if (targetPassiveSkill.GetPassiveSkill(defFix, out skillValue))
            {
                fix += skillValue;
            }
            //自身スキル：防御力減算
            if (actorPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.ATTACK_DEFENSE_PENETRATE_RATE, out skillValue))
            {
                penetrate += skillValue;
            }

            // Hack : Data
            SkillOption targetOption = target.GetElement<SkillOption>();
            // DEF_UP and DEF_DOWN are read from the target's SkillOption, not the actor's. They
            // shift the same rate percentage as the target's leader skill.
            SkillOptionData defUpData = targetOption.GetSkillOption(SKILL_OPTION_TYPE.DEF_UP);
            if (defUpData != null)
            {
                rate += defUpData.Value;
            }
            SkillOptionData defDownData = targetOption.GetSkillOption(SKILL_OPTION_TYPE.DEF_DOWN);
            if (defDownData != null)
            {
                rate -= defDownData.Value;
            }

            // Example: defense 500, rate 10, fix 20, penetrate 30 gives 500*110/100 = 550, then
            // +20 = 570, then 570*70/100 = 399. A penetrate of 100 removes defense entirely. A
            // value above 100 makes the result negative, which the next line clamps to 0.
            taretDef = (taretDef * (100 + rate) / 100 + fix) * (100 - penetrate) / 100;
            if (taretDef < 0) taretDef = 0;
            return taretDef;
        }
        /// <summary>
        /// クリティカル発動判定
        /// </summary>
        /// <param name="actor"></param>
        /// <param name="target"></param>
        /// <param name="actorPassiveSkill">攻撃側リーダースキルプロパティ</param>
        /// <returns></returns>
        public static int GetCriticalRate(Actor actor, Actor target, PassiveSkill actorPassiveSkill)
        {
            Status actorStatus = actor.GetElement<Status>();
            // The result has no clamp. Buffs can push it above 100 and debuffs below 0, so reading
            // it as a probability is up to the caller.
            int critical = (int)actorStatus.Critical;

            int skillValue;
            //統率スキル：クリティカル確率上昇
            if (actorPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.ATTACK_CRITICAL_RATE, out skillValue))
            {
                critical += skillValue;
            }
            
            // Hack : Data
            SkillOption actorOption = actor.GetElement<SkillOption>();
            // CRI_UP and CRI_DOWN come from the attacker's own SkillOption. They add and subtract
            // directly on the same scale as the Critical stat.
            SkillOptionData criUpData = actorOption.GetSkillOption(SKILL_OPTION_TYPE.CRI_UP);
            if (criUpData != null)
            {
                critical += criUpData.Value;
            }
            SkillOptionData criDownData = actorOption.GetSkillOption(SKILL_OPTION_TYPE.CRI_DOWN);
            if (criDownData != null)
            {
                critical -= criDownData.Value;
            }

            return critical;
        }
        /// <summary>
        /// クリティカル倍率
        /// </summary>
        /// <param name="actor"></param>
        /// <param name="target"></param>
        /// <param name="actorPassiveSkill">攻撃側リーダースキルプロパティ</param>
        /// <returns></returns>
        public static int GetCriticalMul(Actor actor, Actor target, PassiveSkill actorPassiveSkill)
        {
            Status actorStatus = actor.GetElement<Status>();
            // CriticalDamage is used as the base with no other adjustment except the leader skill
            // below.
            int criMul = (int)actorStatus.CriticalDamage;

            int skillValue;
            //統率スキル：クリティカルダメージ
            if (actorPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.ATTACK_CRITICAL_DAMAGE_FIX, out skillValue))
            {
                // The skill value is multiplied by 100 before it is added. Example: a skill value
                // of 1 raises criMul by 100, so this skill is stored on a scale one hundred times
                // coarser than the stat.
                criMul += skillValue * 100;
            }
            return criMul;
        }

        /// <summary>
        /// ダメージ倍率
        /// </summary>
        /// <param name="actor"></param>
        /// <param name="target"></param>
        /// <param name="actorPassiveSkill">攻撃側リーダースキルプロパティ</param>
        /// <param name="targetPassiveSkill">防御側リーダースキルプロパティ</param>
        /// <returns></returns>
        public static int GetDamagedMul(Actor actor, Actor target, PassiveSkill actorPassiveSkill, PassiveSkill targetPassiveSkill, bool isNormal)
        {
            E_UnitProperty actorProperty = actor.GetElement<Status>().GetUnit().Data.UnitProperty;
            E_UnitProperty targetProperty = target.GetElement<Status>().GetUnit().Data.UnitProperty;
            // Each side keeps its own percentage starting at 100. Attacker bonuses depend on the
            // target's property, and defender bonuses depend on the attacker's property.
            int actRate = 100;
            int taretRate = 100;

            int skillValue;

            //攻撃側
            if (actorPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.ATTACK_VIRUS_DAMAGE_RATE, out skillValue) && targetProperty == E_UnitProperty.VIRUS)
            {
                actRate += skillValue;
            }
            if (actorPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.ATTACK_VACCINE_DAMAGE_RATE, out skillValue) && targetProperty == E_UnitProperty.VACCINE)
            {
                actRate += skillValue;
            }
            if (actorPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.ATTACK_DATA_DAMAGE_RATE, out skillValue) && targetProperty == E_UnitProperty.DATA)
            {
                actRate += skillValue;
            }
            // isNormal gates the normal-attack bonus. When false, only the property-based bonuses
            // apply, both here and on the defender side below.
            if (isNormal)
            {
                if (actorPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.ATTACK_NORMAL_DAMAGE_RATE, out skillValue))
                {
                    actRate += skillValue;
                }
            }
            //防御側
            if (targetPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.DEFENSE_VIRUS_DAMAGE_RATE, out skillValue) && actorProperty == E_UnitProperty.VIRUS)
            {
                // Defender-side values are added to taretRate. A negative skill value on the
                // defender side therefore lowers damage taken from attackers of the matching
                // property.
                taretRate += skillValue;
            }
            if (targetPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.DEFENSE_VACCINE_DAMAGE_RATE, out skillValue) && actorProperty == E_UnitProperty.VACCINE)
            {
                taretRate += skillValue;
            }
            if (targetPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.DEFENSE_DATA_DAMAGE_RATE, out skillValue) && actorProperty == E_UnitProperty.DATA)
            {
                taretRate += skillValue;
            }
            if (isNormal)
            {
                if (targetPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.DEFENSE_NORMAL_DAMAGE_RATE, out skillValue))
                {
                    taretRate += skillValue;
                }
            }

            // The result is the product of two percentages, so 100*100 = 10000 means no change.
            // Example: an attacker +20 against a VIRUS target and a defender -10 give 120*90 =
            // 10800, a 1.08x factor. Callers must divide by 10000.
            return actRate * taretRate;
        }
        /// <summary>
        /// スキルダメージ倍率
        /// </summary>
        /// <param name="actorPassiveSkill">攻撃側リーダースキルプロパティ</param>
        /// <param name="targetPassiveSkill">防御側リーダースキルプロパティ</param>
        /// <returns></returns>
        public static int GetSkillDamagedMul(PassiveSkill actorPassiveSkill, PassiveSkill targetPassiveSkill)
        {
            // Unlike GetDamagedMul, both sides add into one percentage instead of being
            // multiplied. Example: attacker +30 and defender -10 give 120, not 130*90.
            int actRate = 100;

            int skillValue;

            //攻撃側のリーダースキル
            LeaderSkill.SkillEffectType[] atkSkillType = new LeaderSkill.SkillEffectType[]
            {
                LeaderSkill.SkillEffectType.ATTACK_SKILL_DAMAGE_RATE,
                LeaderSkill.SkillEffectType.ATTACK_SKILL_DAMAGE_RATE_EVERY_TURN,
            };
            // Either the per-use or the every-turn skill-damage type counts. GetPassiveSkill gives
            // one out value for the whole list.
            if (actorPassiveSkill.GetPassiveSkill(atkSkillType, out skillValue))
            {
                actRate += skillValue;
            }
            //防御側
            if (targetPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.DEFENSE_SKILL_DAMAGE_RATE, out skillValue))
            {
                actRate += skillValue;
            }
            return actRate ;
        }

        /// <summary>
        /// 属性相性
        /// </summary>
        /// <param name="attack"></param>
        /// <param name="defend"></param>
        /// <returns></returns>
        public static int GetProperty(Actor attack, Actor defend)
        {
            //! 防御側と攻撃側のユニットプロパティごとにダメージ倍率を変化させる。
            //  今はそのタイプが食らうダメージ数値を変動させている。
            E_UnitProperty actProperty = attack.GetElement<Status>().GetUnit().Data.UnitProperty;
            E_UnitProperty targetProperty = defend.GetElement<Status>().GetUnit().Data.UnitProperty;
            // The lookup is the same as in CheckPropertyMultifly, but the raw percentage (100, 125
            // or 75) is returned instead of a category. The same 0–3 index range applies.
            int propertyMultifly = DAMAGE_MULTIFLY[(int)actProperty, (int)targetProperty];

            return propertyMultifly;
        }

        /// <summary>
        /// 固定ダメージ値
        /// </summary>
        /// <param name="actorPassiveSkill">攻撃側リーダースキルプロパティ</param>
        /// <param name="targetPassiveSkill">防御側リーダースキルプロパティ</param>
        /// <returns></returns>
        public static int GetFixedDamage(PassiveSkill actorPassiveSkill, PassiveSkill targetPassiveSkill)
        {
            // Flat damage starts at 0. The attacker's fixed-damage bonus adds to it and the
            // defender's fixed defense subtracts from it.
            int fixedDamage = 0;
            int skillValue;
            //攻撃側の統率スキル：固定ダメージ上昇
            if (actorPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.ATTACK_FIXED_DAMAGE, out skillValue))
            {
                fixedDamage += skillValue;
            }

            //防御側の統率スキル：固定防御力
            if (targetPassiveSkill.GetPassiveSkill(LeaderSkill.SkillEffectType.DEFENSE_FIXED_DEFENSE, out skillValue))
            {
                fixedDamage -= skillValue;
            }
            // There is no clamp here, so the result can be negative. Example: an attack bonus of
            // 100 against a fixed defense of 150 returns -50.
            return fixedDamage;
        }
    }
}
