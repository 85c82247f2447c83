// The battle's rules through the game's own classes, in-process: actors made as the battle makes them
// (ActorFactory, as RenderActors does, from the Unit, TeamBatch and formation tables), then damage, critical and
// type matchup (ActionControl/CombatCalculate), targeting (TargetControl), buffs (Buff) and skill cooldowns (Skill).
using System.Collections.Generic;
using Game;
using Game.Battle;
using Game.Table;
using Share;
using UnityEngine;
using Xunit;
using Action = Game.Table.Action;
using TableBuff = Game.Table.Buff;

namespace Tests
{
    /// <summary>
    /// Each test builds its own handlers and actors on the game that FrameworkTests.StartedGame
    /// starts once, so the tables and managers are shared between tests but every actor is new.
    /// </summary>
    public class BattleTests
    {
        /// <summary>
        /// Table indexes of the two units used as attacker and target; the attributes in the
        /// trailing comment decide the matchups asserted below.
        /// </summary>
        const int Agumon = 1001, Gabumon = 1002;   // VACCINE, VIRUS

        /// <summary>A unit at level 1 made into an actor of that side and placed in the side's handler at that slot.</summary>
        static Actor Make(int unit, E_ActorType side, Handler handler, int slot)
        {
            // Runs first so that the managers and tables exist before any lookup below; after the
            // first call it returns the same root object without starting again.
            FrameworkTests.StartedGame();
            // The unit's index and level 1 go in as the first two arguments; the rest are passed
            // as they stand.
            var unitBase = Game.User.DraderexItem.Generate(unit, 1, 0, 1, 1, 1);
            // Formation row 1 is used for both sides; the slot argument picks the position within
            // it.
            var batch = Game.Table.Manager.Get<TeamBatch>(1);
            // Friendly actors face right and enemies face left; a bare, empty GameObject stands as
            // the prefab.
            var actor = ActorFactory.Create(Const_GameMode.E_GameMode.STAGE, null, side, unitBase, new GameObject("prefab"),
                side == E_ActorType.FRIENDLY ? E_Direction.RIGHT : E_Direction.LEFT, batch, slot, 1.0f, 0, 0);
            // The actor is placed in the handler's slot before Created runs, the same order the
            // header gives for the battle.
            handler.SetActor(slot, actor);
            actor.Created();
            return actor;
        }

        /// <summary>
        /// A handler that knows only its side; Make fills its slots.
        /// </summary>
        static Handler Side(E_ActorType type) { return new Handler { ActorType = type }; }

        /// <summary>
        /// Turns the UnitSkill row for that skill and level into an Action; the tests pass level 0
        /// for the unit's basic skill.
        /// </summary>
        static Action Attack(int skill, int level)
        {
            var action = new Action();
            action.SetActionData(Game.Table.Manager.Get<UnitSkill>(skill, level));
            return action;
        }

        /// <summary>A buff of that group that adds its options' values for that many turns.</summary>
        static TableBuff MakeBuff(int group, int turns, E_OptionCode code, int value)
        {
            // Index is the group times 10, so each group gets its own index (group 2 gives 20);
            // only Options[0].Value01 carries the value, which BuffValues.Options reads back.
            return new TableBuff { Index = group * 10, Group = group, TurnCount = turns,
                Options = new[] { new OptionCode { Code = code, Value01 = value } } };
        }

        /// <summary>
        /// Asks the attacker's ActionControl for the damage; critical comes back true only when the
        /// hit rolled critical.
        /// </summary>
        static int Damage(Actor attacker, Actor target, Action action, out bool critical)
        {
            return attacker.GetElement<ActionControl>().CalculateDamage(action, target, out critical);
        }

        [Fact]
        public void TypeMatchupRaisesOrLowersTheDamageAndACriticalMultipliesIt()
        {
            Handler friends = Side(E_ActorType.FRIENDLY), enemies = Side(E_ActorType.ENEMY);
            Actor agumon = Make(Agumon, E_ActorType.FRIENDLY, friends, 0);
            Actor gabumon = Make(Gabumon, E_ActorType.ENEMY, enemies, 0);
            // The same unit as the attacker, on the enemy side in slot 1, used as the
            // same-attribute opponent.
            Actor agumon2 = Make(Agumon, E_ActorType.ENEMY, enemies, 1);

            Assert.Equal(E_DamageType.PLUS, CombatCalculate.CheckPropertyMultifly(agumon, gabumon));    // vaccine > virus
            Assert.Equal(E_DamageType.MINUS, CombatCalculate.CheckPropertyMultifly(gabumon, agumon));
            Assert.Equal(E_DamageType.NORMAL, CombatCalculate.CheckPropertyMultifly(agumon, agumon2));

            // No critical (critical rate -100%): attack minus defense, times the matchup (125 %).
            agumon.GetElement<Game.Battle.Buff>().AddDynamic(MakeBuff(1, 3, E_OptionCode.CRITICAL_ADD, -100000), 0);
            Status a = agumon.GetElement<Status>(), g = gabumon.GetElement<Status>();
            Action basic = Attack(agumon.UnitBase.Data.BasicSkillIndex, 0);
            // Each stat is cast to int before the integer math, so the skill rate is applied and
            // divided by 100 before defense is subtracted; with attack 100, rate 100, defense 40
            // and skill damage 0 this gives (100 - 40) * 125 / 100 = 75.
            int plain = ((int)a.Attack * (int)basic.SkillDMGRate / 100 - (int)g.Defense + (int)basic.SkillDMG) * 125 / 100;
            // The -100000 critical buff added above keeps every roll from being critical, so the
            // result is exactly the plain figure.
            Assert.Equal(plain, Damage(agumon, gabumon, basic, out bool critical));
            Assert.False(critical);

            // Always critical (the same group's buff replaces the first): times the critical damage (15000 = 150 %).
            agumon.GetElement<Game.Battle.Buff>().AddDynamic(MakeBuff(1, 3, E_OptionCode.CRITICAL_ADD, 100000), 0);
            // Truncated again: plain 75 with critical damage 15000 gives 75 * 15000 / 10000 = 112.
            Assert.Equal(plain * (int)a.CriticalDamage / 10000, Damage(agumon, gabumon, basic, out critical));
            Assert.True(critical);

            // A defense higher than the attack still deals the least damage, 1.
            gabumon.GetElement<Game.Battle.Buff>().AddDynamic(MakeBuff(2, 3, E_OptionCode.DEFENSE_ADD, 100000), 0);
            // Critical is turned back off through the same group, so only the floor of 1 is
            // measured and not the critical multiplier.
            agumon.GetElement<Game.Battle.Buff>().AddDynamic(MakeBuff(1, 3, E_OptionCode.CRITICAL_ADD, -100000), 0);
            Assert.Equal(1, Damage(agumon, gabumon, basic, out critical));
        }

        [Fact]
        public void AnAttackHitsThePlayersChosenTargetWhileItLivesElseARandomLivingOne()
        {
            Handler friends = Side(E_ActorType.FRIENDLY), enemies = Side(E_ActorType.ENEMY);
            Actor agumon = Make(Agumon, E_ActorType.FRIENDLY, friends, 0);
            Actor first = Make(Gabumon, E_ActorType.ENEMY, enemies, 0);
            Actor chosen = Make(Gabumon, E_ActorType.ENEMY, enemies, 1);
            // Only the friendly and enemy handlers are given; the other arguments are left null.
            var set = new ActionSet(friends, enemies, null, null, null, null);
            var targeting = agumon.GetElement<TargetControl>();
            UnitSkill basic = Game.Table.Manager.Get<UnitSkill>(agumon.UnitBase.Data.BasicSkillIndex, 0);

            // The player's choice is set on the attacker's own handler, not on the enemies'.
            friends.TargetActor = chosen;
            // Ten tries, so a random pick among the two living enemies would be likely to show;
            // each try must return exactly one target, the chosen one.
            for (int i = 0; i < 10; ++i)
                Assert.Same(chosen, Assert.Single(targeting.GetBaseTarget(agumon, basic, set)));

            chosen.ActorState = E_ActorState.DEATH;
            for (int i = 0; i < 10; ++i)
                Assert.Same(first, Assert.Single(targeting.GetBaseTarget(agumon, basic, set)));

            first.ActorState = E_ActorState.DEATH;
            // With no living enemy the result is an empty collection, not null.
            Assert.Empty(targeting.GetBaseTarget(agumon, basic, set));
        }

        [Fact]
        public void ABuffReplacesOneOfTheSameGroupAddsToOthersAndEndsAfterItsTurns()
        {
            Handler friends = Side(E_ActorType.FRIENDLY);
            Actor agumon = Make(Agumon, E_ActorType.FRIENDLY, friends, 0);
            Status status = agumon.GetElement<Status>();
            var buffs = agumon.GetElement<Game.Battle.Buff>();
            // Base attack taken before any buff, so the sums below are measured from it;
            // DAMAGE_ADD values add straight to Status.Attack.
            float attack = status.Attack;

            buffs.AddDynamic(MakeBuff(1, 2, E_OptionCode.DAMAGE_ADD, 10), 0);
            buffs.AddDynamic(MakeBuff(1, 2, E_OptionCode.DAMAGE_ADD, 30), 0);   // replaces the +10
            buffs.AddDynamic(MakeBuff(2, 1, E_OptionCode.DAMAGE_ADD, 5), 0);    // another group: adds
            var active = new List<int>();
            // The list comes back as [30, 5], so the replacing buff holds the first place and the
            // other group follows.
            buffs.Foreach(b => active.Add(b.Options()));
            Assert.Equal(new[] { 30, 5 }, active);
            Assert.Equal(attack + 35, status.Attack);

            // TurnEnd counts down every buff; the one-turn buff of group 2 ends now, the two-turn
            // one of group 1 after the next call.
            agumon.TurnEnd();                       // the one-turn buff ends
            Assert.Equal(attack + 30, status.Attack);
            agumon.TurnEnd();
            Assert.Equal(attack, status.Attack);
        }

        [Fact]
        public void AUsedSkillWaitsItsTurnsTheGlobalCoolAndOnlyWhileItsActorLives()
        {
            Handler friends = Side(E_ActorType.FRIENDLY);
            Actor agumon = Make(Agumon, E_ActorType.FRIENDLY, friends, 0);
            var skill = agumon.GetElement<Game.Battle.Skill>();
            // Slot 0 starts ready; slot 2 comes back null, so this unit has no third skill slot.
            TurnSkillData slot = skill.GetTurnSkillData(0);
            Assert.True(slot.IsZeroTurn());
            Assert.Null(skill.GetTurnSkillData(2));

            skill.Reserve(0);
            Assert.Equal(0, skill.GetReserveIndex());
            skill.RestoreTurn(0);                   // used: the reservation ends, the cooldown is the skill's turns
            Assert.Equal(Game.Battle.Skill.INVALID_INDEX, skill.GetReserveIndex());
            Assert.Equal(slot.Data.TurnCount, slot.CoolDownTime);
            Assert.False(slot.IsZeroTurn());

            // Each frame (GameFlow.OnUpdate) takes off the battle's turns that passed (GameFlow.TurnNow), not the frame's seconds.
            GameFlow flow = IManager<LogicManager>.Instance.Get<GameFlow>();
            // The GameFlow is the shared manager's, so its turn counter is reset here before the
            // cooldown is measured.
            flow.TurnNow = 0;
            skill.UpdateSkillCooldown(100f);
            // A hundred seconds change nothing, since only turns count.
            Assert.Equal(slot.Data.TurnCount, slot.CoolDownTime);
            // One turn short of the cooldown: with 3 turns, TurnNow becomes 2 and the slot is
            // still waiting.
            flow.TurnNow += slot.Data.TurnCount - 1;
            skill.UpdateSkillCooldown(0.1f);
            Assert.False(slot.IsZeroTurn());
            agumon.ActorState = E_ActorState.DEATH; // a dead actor's cooldown stands still
            flow.TurnNow += 100;
            // The hundred turns that passed while the actor was dead are not taken off.
            skill.UpdateSkillCooldown(0.1f);
            Assert.False(slot.IsZeroTurn());
            agumon.ActorState = E_ActorState.LIVE;
            flow.TurnNow += 1;
            // Back alive, one more turn completes the count (2 before death plus 1 gives 3), and
            // the slot is ready.
            skill.UpdateSkillCooldown(0.1f);
            Assert.True(slot.IsZeroTurn());

            skill.SetGlobalCool(2);                 // every slot waits at least the global cool
            // On a slot that was ready, the global cool of 2 becomes its cooldown.
            Assert.Equal(2, slot.CoolDownTime);
        }
        [Fact]
        public void AWonStagesResultShowsTheGoldAndExperienceThatTheServersStageEndGives()
        {
            // A server process on the default answers, stopped when the test ends through using.
            using var server = new GameServerProcess(GameServerProcess.Answers);
            var player = new PlayerProcess.Session(server);
            // From the lobby through the first stage to the battle on auto; 8000 frames give the
            // battle time to end and the result window to show.
            string result = player.Run("tap AdvStart_Btn", "tap EXT_ButtonPanel/EXT_SectionButtonPrefab", "tap GUIStageZone/EXT_StagePrefab#1",
                "tap StartBtn", "tap AutoButton", "frames 8000");
            Assert.Contains("EXT_GetMoney \"150\"", result);   // /Stage/End: GetMoney 150, GetExp 30, rank 3
            Assert.Contains("EXT_GetEXP \"30\"", result);
            Assert.Contains("EXT_LevelUpRank \"3\"", result);
        }
    }

    static class BuffValues
    {
        /// <summary>
        /// Reads only the first option's value, the one MakeBuff stores, so a buff with more
        /// options shows just its first.
        /// </summary>
        public static int Options(this BuffData buff) { return buff.Data.Options[0].Value01; }
    }
}
