/*
 * Applies leader-skill passives to both teams before a battle. The public InitTeamPassiveSkill
 * resolves the friendly team's selected formation, clears passives on each handler, then runs the
 * private pass for each side with the other side as its target. That pass pools skills from its
 * own live actors' leader skills, except OWN_ONLY, which is applied to the owner directly. From
 * the opposing side it pools only areas at or above FRIEND_VACCINE_DATA. Each pooled skill is then
 * applied to every own live actor whose formation row or unit property matches the skill's area.
 * Clearing comes first, so each call starts from empty passives.
 */
using System;
using System.Collections.Generic;
using Game.Lobby;
using Game.Table;
using Game.User;
using UnityEngine;
using Team = Game.User.Team;

namespace Game.Battle
{
    public static class HandlerStatus
    {
        static void InitTeamPassiveSkill(Handler ownHandler,TeamBatch ownBatchData, Handler targetHandler) // 팀에 패시브 스킬 적용
        {
            List<PassiveSkill.PassiveSkillData> leaderSkillList = new List<PassiveSkill.PassiveSkillData>();

            /// 적용된 리더스킬 패시브 리스트 정리
            Action<Actor> getLeader = actor =>
            {
                // Index 0 means the unit has no leader skill.
                if(actor.UnitBase.Data.LeaderSkillIndex == 0)
                    return;

                var leaderSkillTable = Table.Manager.Get<LeaderSkill>(actor.UnitBase.Data.LeaderSkillIndex, actor.UnitBase.LeaderSkillLevel);
                if (leaderSkillTable == null)
                    return;

                // Both area slots of the table row are checked on their own. OWN_ONLY goes to the
                // owner directly; ALL or any area below FRIEND_VACCINE_DATA joins the pool; other
                // areas are skipped here.
                if(leaderSkillTable.area_type1 == SkillArea.OWN_ONLY)
                    actor.GetElement<PassiveSkill>().SetPassiveSkill(new PassiveSkill.PassiveSkillData(actor,leaderSkillTable,1));
                else if(leaderSkillTable.area_type1 == SkillArea.ALL || leaderSkillTable.area_type1 < SkillArea.FRIEND_VACCINE_DATA)
                    leaderSkillList.Add(new PassiveSkill.PassiveSkillData(actor, leaderSkillTable,1));

                if(leaderSkillTable.area_type2 == SkillArea.OWN_ONLY)
                    actor.GetElement<PassiveSkill>().SetPassiveSkill(new PassiveSkill.PassiveSkillData(actor,leaderSkillTable,2));
                else if(leaderSkillTable.area_type2 == SkillArea.ALL || leaderSkillTable.area_type2 < SkillArea.FRIEND_VACCINE_DATA)
                    leaderSkillList.Add(new PassiveSkill.PassiveSkillData(actor, leaderSkillTable,2));
            };

            // From the opposing team, only areas at or above FRIEND_VACCINE_DATA are pooled, so
            // those skills act on this team. No index-0 check is made, and a null table row is
            // skipped.
            Action<Actor> getLeader2 = actor => 
            {
                var leaderSkillTable = Table.Manager.Get<LeaderSkill>(actor.UnitBase.Data.LeaderSkillIndex, actor.UnitBase.LeaderSkillLevel);
                if (leaderSkillTable == null)
                    return;
                if (leaderSkillTable.area_type1 >= SkillArea.FRIEND_VACCINE_DATA)
                    leaderSkillList.Add(new PassiveSkill.PassiveSkillData(actor, leaderSkillTable, 1));
                if (leaderSkillTable.area_type2 >= SkillArea.FRIEND_VACCINE_DATA)
                    leaderSkillList.Add(new PassiveSkill.PassiveSkillData(actor, leaderSkillTable, 2));

            };

            ownHandler.ForeachLiveActors(getLeader);
            // A null target handler means only this team's own leaders contribute.
            if (targetHandler != null)
            {
                targetHandler.ForeachLiveActors(getLeader2);
            }



            /// 각 팀의 버프 적용하기
            /// 자신 버프, 친구 버프, 적 버프 알고리즘은 여기서서 처리되어진다.
            Action<Actor> act = actor =>
            {
                Table.Unit unitData = actor.UnitBase.Data;
                foreach (var passiveSkillData in leaderSkillList)
                {
                    // Inside this switch, continue skips the current skill for this actor, while
                    // break goes on to apply it. FRIEND_ALL, ENEMY_ALL and any area not listed,
                    // such as ALL, are applied without a check.
                    switch (passiveSkillData.m_skillArea)
                    {
                    case SkillArea.OWN_ONLY:
                        continue;

                    /// 진형위치
                    case SkillArea.FRIEND_FRONT:
                    case SkillArea.ENEMY_FRONT:
                    {
                        // Offset is the slot index, so it indexes the formation's Position array
                        // to find the FRONT or REAR row.
                        if (ownBatchData.Position[actor.Offset] != TeamBatch.UnitPosition.FRONT)
                            continue;
                    }
                    break;
                    case SkillArea.FRIEND_BACK:
                    case SkillArea.ENEMY_BACK:
                    {
                        if (ownBatchData.Position[actor.Offset] != TeamBatch.UnitPosition.REAR)
                            continue;
                    }
                    break;

                    /// 위 속성
                    case SkillArea.FRIEND_ALL:
                    case SkillArea.ENEMY_ALL:
                    {
                    }
                    break;
                    case SkillArea.FRIEND_VIRUS:
                    case SkillArea.ENEMY_VIRUS:
                    {                        
                        if (unitData.UnitProperty != E_UnitProperty.VIRUS)
                            continue;
                    }
                    break;
                    case SkillArea.FRIEND_VACCINE:
                    case SkillArea.ENEMY_VACCINE:
                    {                        
                        if (unitData.UnitProperty != E_UnitProperty.VACCINE)
                            continue;
                    }
                    break;
                    case SkillArea.FRIEND_DATA:
                    case SkillArea.ENEMY_DATA:
                    {                        
                        if (unitData.UnitProperty != E_UnitProperty.DATA)
                            continue;
                    }
                    break;

                    case SkillArea.FRIEND_VIRUS_VACCINE:
                    case SkillArea.ENEMY_VIRUS_VACCINE:
                    {                        
                        // The nested ifs skip only when the property matches neither of the two
                        // types; for example, a DATA unit is skipped for VIRUS_VACCINE.
                        if (unitData.UnitProperty != E_UnitProperty.VIRUS)
                            if (unitData.UnitProperty != E_UnitProperty.VACCINE)
                                continue;
                    }
                    break;

                    case SkillArea.FRIEND_VACCINE_DATA:
                    case SkillArea.ENEMY_VACCINE_DATA:
                    {                      
                        if (unitData.UnitProperty != E_UnitProperty.VACCINE)
                            if (unitData.UnitProperty != E_UnitProperty.DATA)
                                continue;
                    }
                    break;

                    case SkillArea.FRIEND_VIRUS_DATA:
                    case SkillArea.ENEMY_VIRUS_DATA:
                    {                        
                        if (unitData.UnitProperty != E_UnitProperty.VIRUS)
                            if (unitData.UnitProperty != E_UnitProperty.DATA)
                                continue;
                    }
                    break;
                    }

                    var passive = actor.GetElement<PassiveSkill>();
                    Debug.Log(string.Format("패시브 디지본: {0} 영향받는 디지몬 : {1} 스킬효과 : {2}",passiveSkillData.m_skillActor.Name,actor.Name, passiveSkillData.m_skillType.ToString()));
                    passive.SetPassiveSkill(passiveSkillData);
                }
            };

            // Only this team's live actors receive the pooled skills.
            ownHandler.ForeachLiveActors(act);
        }

        /// <summary>
        /// Clears every actor, dead ones included, and does nothing for a null handler.
        /// </summary>
        private static void ClearPassive(Handler handler)
        {
            Action<Actor> act = actor =>
            {
                PassiveSkill passive = actor.GetElement<PassiveSkill>();
                passive.Clear();
            };
            if (handler != null)
            {
                handler.Foreach(act);
            }
        }

        // 리더팀 패시브 스킬을 대상 디지몬에게 적용 시킨다
        public static void InitTeamPassiveSkill(Game.Lobby.eTeamUseType UseTeamType, Handler friendHandler,Team teamFormation,Handler enemyHandler, int enemyFormationType)
        {
            var useTeamType = UseTeamType;
            // The selected team index chooses both the team info and the formation index.
            int selectIndex = teamFormation.GetSelectTeamIndex(useTeamType);
            var leaderTeamInfo = teamFormation.GetTeam(useTeamType, selectIndex);
            var leader = friendHandler.GetActor<Actor>(leaderTeamInfo.LeaderSlotIndex);

            int fformationIndex = teamFormation.GetFormationIndex(useTeamType, selectIndex);
            var fbatch = Table.Manager.Get<Table.TeamBatch>(fformationIndex);
            // Without a formation row, nothing is cleared or applied for either side.
            if (fbatch == null)
                return;

            // The friendly pass also reads the enemy leaders, so the enemy handler must already
            // hold its actors.
            ClearPassive(friendHandler);
            InitTeamPassiveSkill(friendHandler, fbatch, enemyHandler);

            if (enemyHandler != null)
            {
                ClearPassive(enemyHandler);
                var ebatch = Table.Manager.Get<Table.TeamBatch>(enemyFormationType);
                // A missing enemy formation returns after the enemy passives were cleared, leaving
                // that side with none.
                if (ebatch == null)
                    return;
                InitTeamPassiveSkill(enemyHandler, ebatch, friendHandler);
            }
        }
    }
}
