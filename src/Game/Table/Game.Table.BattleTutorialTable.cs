/*
 * Defines one battle tutorial step row: a step type, an actor type and three generic values,
 * parsed from column 1 and keyed by Index.
 */
using Game.Battle;
using Share;
using System;
using UnityEngine;

namespace Game
{
    namespace Table
    {
        /// <summary>
        /// Internal, so this row type is visible only within its assembly.
        /// </summary>
        internal class BattleTutorialStep : ITableItem
        {
            public int Index;
            public E_BattleTutorialType StepType;
            /// <summary>
            /// Defaults to NONE, but Parse always overwrites it with the table value.
            /// </summary>
            public Battle.E_ActorType ActorType = E_ActorType.NONE;
            public int Value01;
            public int Value02;
            public int Value03;

            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                int column = 1;

                return new BattleTutorialStep
                {
                    Index = reader.GetInt(line, column++),
                    StepType = reader.GetEnum<E_BattleTutorialType>(line, column++),
                    ActorType = reader.GetEnum<Battle.E_ActorType>(line, column++),
                    Value01 = reader.GetInt(line, column++),
                    Value02 = reader.GetInt(line, column++),
                    Value03 = reader.GetInt(line, column++),
                };
            }
        }
    }
}
